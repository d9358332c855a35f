/*
 * Loads one wall mesh and draws it for any MyKabe not in stNot, using the world transform already
 * set on the device.
 */
using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;

namespace ActGame {
  class MyKabeDraw {
    MyMesh mMesh;

    public bool load(Device aD3dDev) {
      mMesh = new MyMesh();
      mMesh.load("Media/Model/Map/kabe.x", aD3dDev);
      return true;
    }
    public void draw(Device aD3dDev, MyKabe aKabe) {
      if (aKabe.getSt() == MyKabe.stNot) {
        return;
      }
      mMesh.draw(aD3dDev);
    }
  }
}
