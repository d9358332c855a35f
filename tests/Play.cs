using System;
using System.IO;
using System.Windows.Forms;
using Microsoft.DirectX.Direct3D;
using Microsoft.DirectX.DirectInput;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ActGame.Tests {
  // 代役のサウンドが標準出力に書く行 ("play Media/Se/curon.wav" など) を集める
  sealed class Sound : IDisposable {
    TextWriter mOld = Console.Out;
    StringWriter mOut = new StringWriter();

    public Sound() {
      Console.SetOut(mOut);
    }
    public string Text {
      get { return mOut.ToString(); }
    }
    public void Dispose() {
      Console.SetOut(mOld);
    }
  }

  // FrmMain.Render と同じく、一フレームごとにキーを読み、場面を move してから draw する
  class Play {
    public static readonly Microsoft.DirectX.Direct3D.Device D3d = new Microsoft.DirectX.Direct3D.Device(
      0, DeviceType.Hardware, new PictureBox(), CreateFlags.SoftwareVertexProcessing, new PresentParameters());
    public static readonly Microsoft.DirectX.DirectSound.Device Snd = new Microsoft.DirectX.DirectSound.Device();

    MyKey mKey = new MyKey();
    Action<MyKey> mMove;
    Action<Microsoft.DirectX.Direct3D.Device> mDraw;

    public Play(Action<MyKey> aMove, Action<Microsoft.DirectX.Direct3D.Device> aDraw) {
      mKey.init();
      mMove = aMove;
      mDraw = aDraw;
    }
    public void run(int aFrames, params Key[] aHeld) {
      for (int i = 0; i < aFrames; i++) {
        mKey.update(new KeyboardState(aHeld));
        mMove(mKey);
        mDraw(D3d);
      }
    }
    // 条件が成り立つまで進め、かかったフレーム数を返す
    public int until(Func<bool> aDone, int aMax, params Key[] aHeld) {
      for (int i = 1; i <= aMax; i++) {
        run(1, aHeld);
        if (aDone()) return i;
      }
      Assert.Fail("not reached in " + aMax + " frames");
      return aMax;
    }
  }
}
