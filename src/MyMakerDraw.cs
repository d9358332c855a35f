/*
 * Loads one mesh and draws it for any MyMaker not in stNot, using the world transform already set
 * on the device.
 */
using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;

namespace ActGame {
  class MyMakerDraw {
    MyMesh mMesh;

    public bool load(Device aD3dDev) {
      mMesh = new MyMesh();
      mMesh.load("Media/Model/Maker/velraro.x", aD3dDev);
      return true;
    }
    public void draw(Device aD3dDev, MyMaker aMaker) {
      if (aMaker.getSt() == MyMaker.stNot) {
        return;
      }
      mMesh.draw(aD3dDev);
    }
  }
}
