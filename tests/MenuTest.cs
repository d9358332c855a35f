using Microsoft.DirectX.DirectInput;
using Xunit;

namespace ActGame.Tests {
  // ジョブ 2 (タイトルメニュー) と 7 (エンド場面)
  public class MenuTest {
    [Fact]
    public void titleCursorTogglesAndCConfirmsStartOrEnd() {
      using (Sound snd = new Sound()) {
        MySceneTitle title = new MySceneTitle();
        Assert.True(title.load(Play.D3d, Play.Snd));
        Play play = new Play(title.move, title.draw);

        title.init();
        Assert.Contains("loop Media/Bgm/title.wav", snd.Text);
        play.run(5, Key.DownArrow);                      // フェードイン中のキーは効かない
        play.until(() => title.getSt() == MySceneTitle.stSel, 60);
        // No cursor sound: keys held in the fade-in do not carry into stSel.
        Assert.DoesNotContain("cursel", snd.Text);
        play.run(1, Key.DownArrow);
        // One toggle from the start item, so C ends at stEnd.
        play.run(1);
        Assert.Contains("play Media/Se/cursel.wav", snd.Text);
        play.run(1, Key.C);
        Assert.Contains("stop Media/Bgm/title.wav\nplay Media/Se/curon.wav", snd.Text.Replace("\r", ""));
        play.until(() => title.getSt() == MySceneTitle.stEnd, 60);

        // init restarts the scene with the cursor back on the start item.
        title.init();
        play.until(() => title.getSt() == MySceneTitle.stSel, 60);
        play.run(1, Key.UpArrow);
        play.run(1);
        play.run(1, Key.DownArrow);                      // 二度動かして「はじめ」に戻る
        play.run(1);
        play.run(1, Key.C);
        play.until(() => title.getSt() == MySceneTitle.stNext, 60);
      }
    }

    [Fact]
    public void endSceneIgnoresCDuringTheFadeInThenReturnsToTheTitleOnC() {
      using (Sound snd = new Sound()) {
        MySceneEnd end = new MySceneEnd();
        Assert.True(end.load(Play.D3d, Play.Snd));
        Play play = new Play(end.move, end.draw);

        end.init();
        Assert.Contains("loop Media/Bgm/end.wav", snd.Text);
        play.run(5, Key.C);
        play.until(() => end.getSt() == MySceneEnd.stSel, 60);
        // C held during the fade-in is not acted on later.
        play.run(30);
        Assert.Equal(MySceneEnd.stSel, end.getSt());
        Assert.DoesNotContain("curon", snd.Text);

        play.run(1, Key.C);
        Assert.Contains("play Media/Se/curon.wav", snd.Text);
        play.until(() => end.getSt() == MySceneEnd.stNot, 60);
        Assert.Contains("stop Media/Bgm/end.wav", snd.Text);
      }
    }
  }
}
