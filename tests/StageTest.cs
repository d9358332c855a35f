using System.Collections.Generic;
using Microsoft.DirectX;
using Microsoft.DirectX.DirectInput;
using Xunit;

namespace ActGame.Tests {
  // ジョブ 3 (自機)、4 (敵とダメージ)、5 (エリア)
  public class StageTest : StageFixture {
    static float[] xyz(Vector3 aV) {
      return new[] { aV.X, aV.Y, aV.Z };
    }

    [Fact]
    public void playerWalksJumpsShootsAndStaysInsideTheArea() {
      List<MyTama> tamaList = Play.get<List<MyTama>>(stage, "tamaList");
      // Input is sent only once the stage reaches stSel.
      play.until(() => stage.getSt() == MySceneStage.stSel, 40);

      play.run(30, Key.RightArrow);
      Assert.Equal(new[] { 29f, 0f, 25f }, xyz(plyr.getPos()));
      play.run(40, Key.UpArrow);                   // z は 50 まで
      play.run(50, Key.LeftArrow);                 // x は 0 まで
      Assert.Equal(new[] { 0f, 0f, 50f }, xyz(plyr.getPos()));
      // Facing follows the last walk direction.
      Assert.Equal(new[] { -1f, 0f, 0f }, xyz(plyr.getRot()));

      play.run(1, Key.X);
      Assert.Contains("play Media/Se/p_jump.wav", snd.Text);
      play.run(10);
      Assert.True(plyr.getPos().Y > 10);
      play.until(() => plyr.getSt() == MyPlayer.stTati, 40);
      Assert.Equal(0, plyr.getPos().Y);

      play.run(1, Key.C);
      Assert.Contains("play Media/Se/p_shot.wav", snd.Text);
      Assert.Single(tamaList);
      Assert.Equal(MyPlayer.stShot, plyr.getSt());
      // down counts from the shot to the p_down sound; gone adds the rest until the shot is
      // removed.
      int down = play.until(() => snd.Text.Contains("p_down"), 40);
      Assert.True(plyr.getPos().X > 10);           // 反動で後ろへ
      int gone = down + play.until(() => tamaList.Count == 0, 60);
      Assert.Equal(51, gone);                      // 弾は 1 フレーム 1 単位、50 単位を超えると消える
      Assert.Contains("play Media/Se/p_oki.wav", snd.Text);
      play.until(() => plyr.getSt() == MyPlayer.stTati, 40);
    }

    [Fact]
    public void aShotKillsAPigAndThreeEnemyAttacksKillThePlayer() {
      List<MyEnemyA> pigs = Play.get<List<MyEnemyA>>(stage, "enmyAList");

      play.until(() => snd.Text.Contains("ta_jump"), 200, Key.RightArrow);   // 120 以内で豚が起きる
      Assert.InRange(plyr.getPos().X, 79, 81);
      // Alternates C and Z each frame, at most 300 frames, until the pig's explosion sound.
      for (int i = 0; i < 300 && !snd.Text.Contains("ta_bom"); i++) {
        play.run(1, i % 2 == 0 ? Key.C : Key.Z);
      }
      Assert.Contains("play Media/Se/t_hit.wav", snd.Text);
      Assert.Contains("play Media/Se/ta_bom.wav", snd.Text);
      Assert.Equal(5, pigs.Count);
      Assert.Single(Play.get<List<MyBomA>>(stage, "bomAList"));

      // Three hits take the player down: walk to each x and wait for the next damage.
      float[] stops = { 320, 420, 620 };
      foreach (float x in stops) {
        play.until(() => plyr.getPos().X >= x, 600, Key.RightArrow);
        play.until(() => plyr.getSt() == MyPlayer.stDame, 600);
        Assert.Contains("play Media/Se/p_dame.wav", snd.Text);
      }
      play.until(() => snd.Text.Contains("p_bom"), 100);
      Assert.Equal(MySceneStage.stFOutO, stage.getSt());
      Assert.Single(Play.get<List<MyBomP>>(stage, "bomPList"));
      play.until(() => stage.getSt() == MySceneStage.stNotO, 300);
      Assert.Contains("stop Media/Bgm/mae.wav", snd.Text);
    }

    [Fact]
    public void gatesOpenTheNextAreaWithWallsCameraEnemiesAndBgm() {
      List<MyKabe> kabe = Play.get<List<MyKabe>>(stage, "kabeList");
      MyCam cam = Play.get<MyCam>(stage, "cam");
      MyMap map = Play.get<MyMap>(stage, "map");
      play.until(() => stage.getSt() == MySceneStage.stSel, 40);

      play.enter(stage, 1);
      Assert.Contains("play Media/Se/gate.wav", snd.Text);
      Assert.Equal(new[] { 1000f, 1100f, 0f, 1150f }, new[] { map.mHitList[0].getXs(), map.mHitList[0].getXe(), map.mHitList[0].getZs(), map.mHitList[0].getZe() });
      Assert.Equal(20, Play.get<List<MyEnemyA>>(stage, "enmyAList").Count + Play.get<List<MyEnemyB>>(stage, "enmyBList").Count);
      Assert.Equal(MyKabe.stDwToUp, kabe[0].getSt());   // 後ろの壁がせり上がり
      Assert.Equal(MyKabe.stUpToDw, kabe[1].getSt());   // 前の壁が沈む
      Assert.Equal(MyCam.stYtoT, cam.getSt());
      // 32 frames finish both wall moves and the camera turn.
      play.run(32);
      Assert.Equal(MyKabe.stUp, kabe[0].getSt());
      Assert.Equal(MyKabe.stDw, kabe[1].getSt());
      Assert.Equal(MyCam.stTate, cam.getSt());
      // BGM stays after gate 1; it changes at gates 3 and 5.
      Assert.DoesNotContain("ato.wav", snd.Text);

      play.enter(stage, 3);
      Assert.Contains("stop Media/Bgm/mae.wav\nloop Media/Bgm/ato.wav", snd.Text.Replace("\r", ""));
      play.enter(stage, 5);
      Assert.Contains("stop Media/Bgm/ato.wav\nloop Media/Bgm/boss.wav", snd.Text.Replace("\r", ""));
      Assert.Equal(MyCam.stYtoB, cam.getSt());
      Assert.Single(Play.get<List<MyEnemyC>>(stage, "enmyCList"));
    }
  }
}
