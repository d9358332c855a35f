/*
 * Draws one shared mesh once per particle of a MyBomC effect, skipping it in stNot; load must run
 * before draw so mMesh exists.
 */
using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;

namespace ActGame{
class MyBomCDraw{
  MyMesh mMesh;

  public bool load(Device aD3dDev){
    mMesh = new MyMesh();
    mMesh.load("Media/Model/Bom/bom_c.x" , aD3dDev);

    return true;
  }

  public void draw(Device aD3dDev , MyBomC aBomC){
    if(aBomC.getSt() != MyBomC.stNot){
      Matrix mat = aBomC.getMat();
    
      for(int i = 0; i < aBomC.mMiniList.Count; i++){
        // Particle matrix first, then the effect's, so each local offset is scaled and moved by
        // the effect's matrix.
        aD3dDev.Transform.World = aBomC.mMiniList[i].getMat() * mat;
        mMesh.draw(aD3dDev);
      }
    }
  }
}}
