/*
 * Loads one title mesh and draws it with the caller's world transform whenever the MyTAxis is not
 * in stNot.
 */
namespace ActGame{
    class MyTAxisDraw{
        MyMesh mMesh;

        public bool load(Microsoft.DirectX.Direct3D.Device aD3dDev){
            mMesh = new MyMesh();

            mMesh.load("Media/Model/Title/taxis.x", aD3dDev);

            return true;
        }

        public void draw(Microsoft.DirectX.Direct3D.Device aD3dDev, MyTAxis aTAxis){
            if (aTAxis.getSt() != MyTAxis.stNot){
                mMesh.draw(aD3dDev);
            }
        }
    }
}
