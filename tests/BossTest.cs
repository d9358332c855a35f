using System.Collections.Generic;
using Microsoft.DirectX;
using Microsoft.DirectX.DirectInput;
using Xunit;

namespace ActGame.Tests {
  // ジョブ 6: ボスとクリア
  public class BossTest : StageFixture {
    MyEnemyC boss;

    public BossTest() {
      // Walks through all five gates to reach the boss area.
      play.enter(stage, 5);
      boss = Play.get<List<MyEnemyC>>(stage, "enmyCList")[0];
    }

    // 弾の当たる状態で地面近くにいるボスの 10 単位手前に自機を置き、ボスへ向けて撃つ
    void hit(int aHp) {
      int[] open = { MyEnemyC.stIdo, MyEnemyC.stAtk, MyEnemyC.stPrsU, MyEnemyC.stPrsS, MyEnemyC.stPrsD };
      play.until(() => plyr.getSt() == MyPlayer.stTati && System.Array.IndexOf(open, boss.getSt()) >= 0 && boss.getPos().Y < 5, 900);
      plyr.setPos(boss.getPos() - new Vector3(10, 0, 0));
      plyr.setRot(new Vector3(1, 0, 0));
      play.run(1, Key.C);
      Assert.Equal(MyEnemyC.stDame, boss.getSt());
      // Each shot takes exactly one HP, so callers pass the HP left after it.
      Assert.Equal(aHp, Play.get<int>(boss, "mHp"));
    }

    [Fact]
    public void bossTakesEightHitsAndItsDefeatRunsTheClearToTheEnd() {
      // Eight hits in all: seven here, each waiting for the boss to fall and rise, then hit(0).
      for (int hp = 7; hp > 0; hp--) {
        hit(hp);
        play.until(() => boss.getSt() == MyEnemyC.stDown, 200);
        play.until(() => boss.getSt() == MyEnemyC.stOki, 100);
      }
      Assert.Contains("play Media/Se/p_down.wav\nplay Media/Se/tc_oki.wav", snd.Text.Replace("\r", ""));
      hit(0);
      play.until(() => stage.getSt() == MySceneStage.stKuri, 200);
      Assert.Contains("play Media/Se/tc_bom.wav", snd.Text);
      Assert.Empty(Play.get<List<MyEnemyC>>(stage, "enmyCList"));
      Assert.Single(Play.get<List<MyBomC>>(stage, "bomCList"));

      int yoin = play.until(() => snd.Text.Contains("clr.wav"), 200);
      Assert.Equal(119, yoin);
      Assert.Contains("stop Media/Bgm/boss.wav\nplay Media/Se/clr.wav", snd.Text.Replace("\r", ""));
      Assert.Equal(MyPlayer.stKuri, plyr.getSt());
      Assert.Equal(MyCam.stKuri, Play.get<MyCam>(stage, "cam").getSt());
      Assert.Equal(MyKuri.stStart, Play.get<MyKuri>(stage, "kuri").getSt());
      // The clear sound comes 119 frames after stKuri, the fade-out 599 frames after it.
      Assert.Equal(599, yoin + play.until(() => stage.getSt() == MySceneStage.stFOut, 600));
      play.until(() => stage.getSt() == MySceneStage.stNot, 40);
    }

    [Fact]
    public void angryBossRisesOverThePlayersPlaceAndPressesIt() {
      // Six hits put the boss into its angry AI.
      for (int hp = 7; hp >= 2; hp--) {
        hit(hp);
      }
      Assert.Equal(MyEnemyC.stAiAng, boss.getStAi());
      play.until(() => boss.getSt() == MyEnemyC.stPrsU, 300);
      Assert.Contains("play Media/Se/tc_prsido.wav", snd.Text);
      Vector3 place = plyr.getPos();
      play.until(() => boss.getSt() == MyEnemyC.stPrsS, 40);
      // Rises to y 30 right over where the player stood once the press began.
      Assert.Equal(new[] { place.X, 30f, place.Z }, new[] { boss.getPos().X, boss.getPos().Y, boss.getPos().Z });
      play.until(() => boss.getSt() == MyEnemyC.stPrsP, 60);
      Assert.Equal(0, boss.getPos().Y);
      Assert.Contains("play Media/Se/tc_prs.wav", snd.Text);
      play.until(() => plyr.getSt() == MyPlayer.stDame, 60);   // 押し潰された自機がダメージ
    }
  }
}
