/*
 * Loads a body mesh and a hit mesh, and draws only the body for any MyTama not in stNot, without
 * setting a transform.
 */
using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;

namespace ActGame {
  class MyTamaDraw {
    MyMesh mMesh;
    MyMesh mMeshHit;

    public bool load(Device aD3dDev) {
      mMesh = new MyMesh();
      mMeshHit = new MyMesh();
      mMesh.load("Media/Model/Tama/Tama_tati.x", aD3dDev);
      mMeshHit.load("Media/Model/Check/hit.x", aD3dDev);
      return true;
    }
    public void draw(Device aD3dDev, MyTama aTama) {
      if (aTama.getSt() == MyTama.stNot) {
        return;
      }
      mMesh.draw(aD3dDev);
    }
  }
}
