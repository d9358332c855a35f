/*
 * Draws a bomb as one scaled copy of a loaded mesh for each entry in its mini list, and draws
 * nothing while the bomb is in stNot.
 */
using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;

namespace ActGame {
  class MyBomRDraw {
    MyMesh mMesh;
    public bool load(Device aD3dDev) {
      mMesh = new MyMesh();
      mMesh.load("Media/Model/Bom/bom_r.x", aD3dDev);
      return true;
    }
    public void draw(Device aD3dDev,MyBomR aBomR, Matrix aCam) {
      if (aBomR.getSt() == MyBomR.stNot) {
        return;
      }
      // Each copy keeps aCam's rotation and takes only the translation of the mini matrix times
      // the bomb matrix, so a mini at (1,0,0) under an unrotated bomb at (10,0,0) is drawn at
      // (11,0,0).
      Matrix mat = aCam;
      Matrix scl = Matrix.Scaling(aBomR.getScl(), aBomR.getScl(), aBomR.getScl());
      Matrix matBomR = aBomR.getMat();
      for (int i = 0; i < aBomR.mMiniList.Count; i++) {
        Matrix matMini = aBomR.mMiniList[i].getMat() * matBomR;
        mat.M41 = matMini.M41;
        mat.M42 = matMini.M42;
        mat.M43 = matMini.M43;
        aD3dDev.Transform.World = scl * mat;
        mMesh.draw(aD3dDev);
      }
    }
  }
}
