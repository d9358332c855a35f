/*
 * Loads one particle mesh and, while the given MyBomP is not in stNot, draws it once for each
 * entry of its mMiniList.
 */
namespace ActGame{
    class MyBomPDraw{
        MyMesh mMesh;

        public bool load(Microsoft.DirectX.Direct3D.Device aD3dDev){
            mMesh = new MyMesh();

            mMesh.load("Media/Model/Bom/bom_p.x", aD3dDev);

            return true;
        }

        public void draw(Microsoft.DirectX.Direct3D.Device aD3dDev, MyBomP aBomP){
            if (aBomP.getSt() != MyBomP.stNot){
                Microsoft.DirectX.Matrix mat = aBomP.getMat();
                for (int i = 0; i < aBomP.mMiniList.Count; i++){
                    // World is mini times parent: the particle's local offset is applied first,
                    // then the parent's transform. If the parent scales by 3 at (10,0,0), a mini
                    // at (2,0,0) lands at (16,0,0).
                    aD3dDev.Transform.World = aBomP.mMiniList[i].getMat() * mat;
                    mMesh.draw(aD3dDev);
                }
            }
        }
    }
}
