/*
 * Draws every block of a MyMap with its own world matrix, using mesh A for type 1 and mesh B for
 * any other type.
 */
namespace ActGame{
    class MyMapDraw{
        MyMesh mMeshA;
        MyMesh mMeshB;

        public bool load(Microsoft.DirectX.Direct3D.Device aD3dDev){
            mMeshA = new MyMesh();
            mMeshB = new MyMesh();

            mMeshA.load("Media/Model/Map/map_a.x", aD3dDev);
            mMeshB.load("Media/Model/Map/map_b.x", aD3dDev);

            return true;
        }

        public void draw(Microsoft.DirectX.Direct3D.Device aD3dDev, MyMap aMap){
            for (int i = 0; i < aMap.mBlkList.Count; i++){
                // The world matrix is set before the mesh is chosen, so both meshes use the
                // block's matrix.
                aD3dDev.Transform.World = aMap.mBlkList[i].getMat();
                if (aMap.mBlkList[i].getType() == 1){
                    mMeshA.draw(aD3dDev);
                }else{
                    mMeshB.draw(aD3dDev);
                }
            }
        }
    }
}
