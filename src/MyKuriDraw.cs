/*
 * Loads one mesh and draws it for any MyKuri not in stNot, using the world transform already set
 * on the device.
 */
using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;

namespace ActGame {
  class MyKuriDraw {
    MyMesh mMesh;

    public bool load(Device aD3dDev) {
      mMesh = new MyMesh();
      mMesh.load("Media/Model/Stage/kuri.x", aD3dDev);
      return true;
    }
    public void draw(Device aD3dDev, MyKuri aKuri) {
      if (aKuri.getSt() == MyKuri.stNot) {
        return;
      }
      mMesh.draw(aD3dDev);
    }
  }
}
