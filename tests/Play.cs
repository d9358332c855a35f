using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;
using Microsoft.DirectX.DirectInput;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ActGame.Tests {
  // 代役のサウンドが標準出力に書く行 ("play Media/Se/curon.wav" など) を集める
  sealed class Sound : IDisposable {
    /// <summary>
    /// Read before the constructor redirects, so Dispose restores the earlier writer.
    /// </summary>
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
        // Held keys are the same every frame; none given means all released.
        mKey.update(new KeyboardState(aHeld));
        mMove(mKey);
        mDraw(D3d);
      }
    }
    // 場面の中のもの (自機、敵のリストなど) を見る
    public static T get<T>(object aObj, string aField) {
      // Private instance fields only; GetField gives null for an unknown name, so a wrong name
      // throws NullReferenceException.
      return (T)aObj.GetType().GetField(aField, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(aObj);
    }
    // 自機を各ゲートの手前に置き、矢印キーで歩いて入る (aGates 番目のエリアまで)
    public void enter(MySceneStage aStage, int aGates) {
      Vector3[] before = { new Vector3(990, 0, 25), new Vector3(1050, 0, 1040), new Vector3(2090, 0, 1100),
                           new Vector3(2175, 0, 2140), new Vector3(3240, 0, 2200) };
      Key[] way = { Key.RightArrow, Key.UpArrow, Key.RightArrow, Key.UpArrow, Key.RightArrow };
      MyPlayer plyr = get<MyPlayer>(aStage, "plyr");
      // Starts from the gates already passed, so entering in stages skips them.
      for (int i = get<int>(aStage, "bkNumber"); i < aGates; i++) {
        plyr.setPos(before[i]);
        until(() => get<int>(aStage, "bkNumber") == i + 1, 20, way[i]);
      }
    }
    // 条件が成り立つまで進め、かかったフレーム数を返す
    public int until(Func<bool> aDone, int aMax, params Key[] aHeld) {
      // Checks after each frame, so even a condition already true costs one frame.
      for (int i = 1; i <= aMax; i++) {
        run(1, aHeld);
        if (aDone()) return i;
      }
      Assert.Fail("not reached in " + aMax + " frames");
      return aMax;
    }
  }

  // FrmMain と同じく読み込んで始めたステージ
  public abstract class StageFixture : IDisposable {
    internal Sound snd = new Sound();
    internal MySceneStage stage = new MySceneStage();
    internal Play play;
    internal MyPlayer plyr;

    protected StageFixture() {
      Assert.True(stage.load(Play.D3d, Play.Snd));
      stage.init();
      play = new Play(stage.move, stage.draw);
      plyr = Play.get<MyPlayer>(stage, "plyr");
    }
    public void Dispose() {
      snd.Dispose();
    }
  }
}
