/*
 * Draws each particle of a MyBomT effect as a copy of one mesh. Every copy keeps the rotation of
 * the supplied aCam matrix and takes its position from the particle and effect matrices, then gets
 * the effect's uniform scale.
 */
using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;

namespace ActGame{
class MyBomTDraw{
  MyMesh mMesh;

  public bool load(Device aD3dDev){
    mMesh = new MyMesh();
    mMesh.load("Media/Model/Bom/bom_t.x" , aD3dDev);

    return true;
  }

  public void draw(Device aD3dDev , MyBomT aBomT , Matrix aCam){
    if(aBomT.getSt() != MyBomT.stNot){
      Matrix camMat = aCam;
      Matrix sclMat = Matrix.Scaling(aBomT.getScl(), aBomT.getScl(), aBomT.getScl());
      Matrix mat = aBomT.getMat();

      for(int i = 0; i < aBomT.mMiniList.Count; i++){
        Matrix tmpMat = aBomT.mMiniList[i].getMat() * mat;//掛ける順序が重要
        // Only the translation row is overwritten, so the rotation part of aCam is shared by every
        // copy.
        camMat.M41 = tmpMat.M41;
        camMat.M42 = tmpMat.M42;
        camMat.M43 = tmpMat.M43;
        // Scale comes first, so it acts in the mesh's own space before the rotation and
        // translation.
        aD3dDev.Transform.World = sclMat * camMat;
        mMesh.draw(aD3dDev);
      }
    }
  }
}}
