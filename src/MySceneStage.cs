/*
 * Runs one playable stage of a 3D action game on Managed DirectX. load creates every sound, draw
 * helper and map block once, and init resets the stage for a run; after that the host calls move
 * and then draw each frame. move steps fades, the player, bullets, enemies, explosions, walls and
 * camera, then runs enemy AI, resolves bullet, contact, map-clamp and event-zone hits, and last
 * steps the stage's own state machine. Each event zone at the end of a corridor rebuilds the
 * collision box, enemy set, walls and camera mode for the next segment, five times in all, the
 * last one arming finFlg. A type C death after that leads through stKuri and stFOut to stNot,
 * while the player's death during stSel leads through stFOutO to stNotO. init, move and draw
 * return at once until load has been called, and init must run before move because it builds the
 * wall list that initMap1 through initMap5 index.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;

namespace ActGame
{
    /// <summary>
    /// Stage state is read and written through getSt and setSt, with a per-state step counter
    /// mStSub advanced by nextStSub, all from MySt; each moveSt* handler below does its one-time
    /// setup while mStSub is 0.
    /// </summary>
    class MySceneStage : MySt
    {
        /// <summary>
        /// States dispatched by move: stFIn fades in, stSel is the state in which the player's
        /// death is acted on, stKuri is the end-of-stage sequence, stFOut and stFOutO are the two
        /// fade-outs, and stNot, stNotC and stNotO only stop the music once.
        /// </summary>
        public const int stNot  = 0;
        public const int stNotC = 1;
        public const int stNotO = 2;
        public const int stFIn  = 3;
        public const int stSel  = 4;
        public const int stKuri = 5;
        public const int stFOut = 6;
        public const int stFOutO= 7;

        //クリア演出用
        private int mCntKuriYoin = 120;	//クリア演出開始までのフレーム数
        /// <summary>
        /// Both counts are compared with mCount, which moveStKuri resets on entry and raises once
        /// per move call: the effect starts 120 calls after stKuri is entered and the fade-out
        /// starts at 600, so 480 calls after the effect.
        /// </summary>
        private int mCntKuriPoze = 600;	//クリア演出終了までのフレーム数

        //表示系インスタンス
        private MyFadeDraw    fadeDraw    = new MyFadeDraw();	//フェード用
        /// <summary>
        /// Each model object below is paired with a Draw object: the model is stepped in move and
        /// handed to its Draw object in draw, while the lists hold any number of live instances
        /// that moveChar steps and culls.
        /// </summary>
        private MyFade        fade        = new MyFade();		//フェード用
        private MyKuriDraw    kuriDraw    = new MyKuriDraw();	//クリア演出
        private MyKuri        kuri        = new MyKuri();		//クリア演出
        private MyPlayerDraw  plyrDraw    = new MyPlayerDraw();	//自機
        private MyPlayer      plyr        = new MyPlayer();		//自機
        private MyTamaDraw    tamaDraw    = new MyTamaDraw();	//弾
        /// <summary>
        /// Bullets spawned by moveChar; a bullet set to MyTama.stNot, by a hit or by its own move,
        /// is removed on the next pass of moveChar.
        /// </summary>
        private List<MyTama>  tamaList    = new List<MyTama>();	//弾リスト
        private MyEnemyADraw  enmyADraw   = new MyEnemyADraw();	//タイプA
        /// <summary>
        /// The enemy lists are emptied and refilled by every initEnemy method; an enemy whose state
        /// reaches stNot is removed in moveChar and leaves an explosion behind.
        /// </summary>
        private List<MyEnemyA> enmyAList  = new List<MyEnemyA>();	//タイプAリスト
        private MyEnemyBDraw  enmyBDraw   = new MyEnemyBDraw();	//タイプB
        private List<MyEnemyB> enmyBList  = new List<MyEnemyB>();	//タイプBリスト
        private MyEnemyCDraw  enmyCDraw   = new MyEnemyCDraw();	//タイプC
        private List<MyEnemyC> enmyCList  = new List<MyEnemyC>();	//タイプCリスト
        private MyBomADraw    bomADraw    = new MyBomADraw();	//爆発->タイプA
        /// <summary>
        /// Explosions left by both type A and type B enemies are kept here.
        /// </summary>
        private List<MyBomA>  bomAList    = new List<MyBomA>();	//爆発リスト
        private MyBomCDraw    bomCDraw    = new MyBomCDraw();	//爆発->タイプC
        private List<MyBomC>  bomCList    = new List<MyBomC>();	//爆発リスト
        private MyBomPDraw    bomPDraw    = new MyBomPDraw();	//爆発->自機
        /// <summary>
        /// One entry is added when the player's death is noticed during stSel.
        /// </summary>
        private List<MyBomP>  bomPList    = new List<MyBomP>();	//爆発リスト
        private MyBomTDraw    bomTDraw    = new MyBomTDraw();	//爆発->弾
        /// <summary>
        /// One entry is added at the bullet's position for each bullet that hits an enemy.
        /// </summary>
        private List<MyBomT>  bomTList    = new List<MyBomT>();	//爆発リスト
        private MyBomRDraw    bomRDraw    = new MyBomRDraw();	//爆発->自機
        /// <summary>
        /// One entry is added at the player's position for each enemy contact that damages the
        /// player, not for the player's death.
        /// </summary>
        private List<MyBomR>  bomRList    = new List<MyBomR>();	//爆発リスト
        private MyMapDraw     mapDraw     = new MyMapDraw();		//マップ
        private MyMap         map         = new MyMap();			//マップ
        private MyKabeDraw    kabeDraw    = new MyKabeDraw();	//壁
        /// <summary>
        /// Built on each init by initKabe in a fixed order of nine walls; initMap1 to initMap5
        /// address entries by index, so that order must be kept.
        /// </summary>
        private List<MyKabe>  kabeList    = new List<MyKabe>(); //壁
        /// <summary>
        /// Camera whose mode is switched by each initMap method and by moveStKuri; draw builds the
        /// view matrix from it and the player's position.
        /// </summary>
        private MyCam         cam         = new MyCam();			//マップ
        /// <summary>
        /// Three looping tracks played one at a time: maeBgm from init, atoBgm from the third
        /// event, bosBgm from the fifth; moveStKuri stops bosBgm and the three end states stop all
        /// of them.
        /// </summary>
        private MySound maeBgm = new MySound();	//BGM
        private MySound atoBgm = new MySound();	//BGM
        private MySound bosBgm = new MySound();	//BGM
        private MySound clrSe = new MySound();	//SE
        private MySound gateSe = new MySound();	//SE
        /// <summary>
        /// The player and enemy sounds are loaded into these fields but are mostly played through
        /// the lists below, which are indexed by constants of the player and enemy classes.
        /// </summary>
        private MySound p_bomSe = new MySound();	//SE
        private MySound p_dameSe = new MySound();	//SE
        private MySound p_downSe = new MySound();	//SE
        private MySound p_jumpSe = new MySound();	//SE
        private MySound p_okiSe = new MySound();	//SE
        private MySound p_shotSe = new MySound();	//SE
        private MySound t_hitSe = new MySound();	//SE
        private MySound ta_bomSe = new MySound();	//SE
        private MySound ta_jumpSe = new MySound();	//SE
        private MySound tb_atkSe = new MySound();	//SE
        private MySound tc_atkSe = new MySound();	//SE
        private MySound tc_bomSe = new MySound();	//SE
        private MySound tc_okiSe = new MySound();	//SE
        private MySound tc_prsSe = new MySound();	//SE
        private MySound tc_prsidoSe = new MySound();	//SE
        /// <summary>
        /// Filled in load in the order p_bom, p_dame, p_down, p_jump, p_oki, p_shot; this order
        /// must agree with MyPlayer.seBom, seDame, seShot and the other MyPlayer se constants,
        /// because both this class and MyPlayer.move index the list by them.
        /// </summary>
        private List<MySound> plyrSeList  = new List<MySound>();	//SE
        private List<MySound> enmyASeList  = new List<MySound>();	//SE
        private List<MySound> enmyBSeList  = new List<MySound>();	//SE
        /// <summary>
        /// Its sixth entry is p_downSe, the same object that plyrSeList holds.
        /// </summary>
        private List<MySound> enmyCSeList  = new List<MySound>();	//SE

        /// <summary>
        /// Colour used to clear the back buffer each frame, set by every initMap method.
        /// </summary>
        private Color bkColor;

        /// <summary>
        /// Set at the start of load, before any file is read, so it records that load was called
        /// rather than that it succeeded; init, move and draw check it.
        /// </summary>
        private bool loadFlg = false;//読み込んだか
        /// <summary>
        /// Set only by initMap5 and cleared by init; while it is true, the removal of a type C
        /// enemy starts stKuri.
        /// </summary>
        private bool finFlg  = false;//ゴールしたか
        /// <summary>
        /// Counter shared by moveStKuri and moveStFOutO; each resets it when its state is entered,
        /// so only one of them counts at a time.
        /// </summary>
        private int mCount = 0;			//（仮）
        /// <summary>
        /// Number of event zones entered since init; moveHitPlyrEve picks the next segment from it,
        /// 1 through 5.
        /// </summary>
        private int bkNumber = 0;		//背景番号（仮）

        //自機移動処理
        private void moveChar(MyKey aKey)
        {
            // Shooting is allowed only from the standing, moving or jumping states, so no shot
            // starts while in stShot, while damaged or during stKuri; the shot state is set before
            // plyr.move runs below.
            if(
                (plyr.getSt()==MyPlayer.stTati ||
                 plyr.getSt()==MyPlayer.stIdo ||
                 plyr.getSt()==MyPlayer.stJump)
            )
            {
                if(aKey.getOn(aKey.keyC)){

                    plyr.setSt(MyPlayer.stShot);

                    MyTama t = new MyTama();
                    //発射位置を調整
                    Vector3 pos = plyr.getPos();//プレイヤー位置
                    // The muzzle point is 5 units up and 10 units along the facing: a player at
                    // (0, 0, 25) facing (1, 0, 0) fires from (10, 5, 25).
                    pos.Y = pos.Y + 5;//自機から腰あたり
                    pos.X = pos.X + 10 * plyr.getRot().X;//自機から発射位置
                    pos.Z = pos.Z + 10 * plyr.getRot().Z;//自機から発射位置
                    // The bullet takes the player's facing as its direction of travel.
                    t.init(pos, plyr.getRot());//自機位置に撃つ
                    tamaList.Add(t);

                    plyrSeList[MyPlayer.seShot].play();//打ったら音がでる
                }
            }

            //自機はMyPlayerクラスのmoveに任せてしまおう
            plyr.move(aKey, plyrSeList);

            //======================================
            //プレイ中に自機が死んだら爆発
            //======================================
            if ((getSt()==stSel) && (plyr.getSt()==MyPlayer.stNot)){
                // Only a death noticed in stSel is acted on, and switching to stFOutO at once
                // means this block runs once per death; a death during a fade or stKuri leaves no
                // explosion here.
                MyBomP bom = new MyBomP();
                bom.setPos(plyr.getPos());
                bom.init();
                bomPList.Add(bom);
                plyrSeList[MyPlayer.seBom].play();//自機爆発の音
                setSt(stFOutO);
            }

            //弾の移動
            for (int i=0; i<tamaList.Count; i++)
            {
                tamaList[i].move();
            }

            //===================
            //使用されていない弾を除去
            //===================
            for(int i=tamaList.Count-1; i>=0; i--)
            {
                // Walking backwards keeps the indices still to be visited valid while entries are
                // removed; every culling loop below uses the same pattern.
                if(tamaList[i].getSt()==MyTama.stNot){
                    tamaList.Remove(tamaList[i]);
                }
            }
            //=======
            //その他の移動
            //=======
            //タイプAの移動
            for (int i=0; i < enmyAList.Count; i++)
            {
                // Type A and type C are given their sound lists so they can play their own sounds;
                // type B's move takes none.
                enmyAList[i].move(enmyASeList);
            }
            //タイプAの消去
            for(int i=enmyAList.Count-1; i>=0; i--)
            {
                // A removed type A enemy leaves a MyBomA at its last position and plays ta_bomSe
                // directly.
                if(enmyAList[i].getSt()==MyEnemyA.stNot){
                    MyBomA bom = new MyBomA();
                    bom.setPos(enmyAList[i].getPos());
                    bom.init();
                    bomAList.Add(bom);
                    enmyAList.Remove(enmyAList[i]);
                    ta_bomSe.play();//プレス機の爆発音
                }
            }
            //敵Bの移動
            for (int i=0; i < enmyBList.Count; i++)
            {
                enmyBList[i].move();
            }
            //敵Bの消去
            for(int i=enmyBList.Count-1; i>=0; i--)
            {
                // A removed type B enemy also leaves a MyBomA and plays ta_bomSe; no separate type
                // B explosion exists.
                if(enmyBList[i].getSt()==MyEnemyB.stNot){
                    MyBomA bom = new MyBomA();
                    bom.setPos(enmyBList[i].getPos());
                    bom.init();
                    bomAList.Add(bom);
                    enmyBList.Remove(enmyBList[i]);
                    ta_bomSe.play();//プレス機の爆発音
                }
            }
            //タイプCの移動
            for (int i=0; i < enmyCList.Count; i++)
            {
                enmyCList[i].move(enmyCSeList);
            }
            //タイプCの消去
            for(int i=enmyCList.Count-1; i>=0; i--)
            {
                // A removed type C enemy leaves a MyBomC and plays tc_bomSe; once finFlg is set,
                // this is what ends the stage.
                if(enmyCList[i].getSt()==MyEnemyC.stNot){
                    MyBomC bom = new MyBomC();
                    bom.setPos(enmyCList[i].getPos());
                    bom.init();
                    bomCList.Add(bom);
                    enmyCList.Remove(enmyCList[i]);
                    tc_bomSe.play();//ロボットの爆発音

                    //敵タイプCを倒したらステージクリア
                    if(finFlg==true){
                        // The stKuri handler is run in this same call instead of waiting for the
                        // next move, so the counting starts now.
                        setSt(stKuri);
                        moveStKuri();//クリア演出開始
                    }
                }
            }

            //爆発の移動
            for (int i=0; i<bomAList.Count; i++)
            {
                // Explosions are stepped and then culled like bullets; each one ends itself by
                // reaching its own stNot state.
                bomAList[i].move();
            }
            for(int i=bomAList.Count-1; i>=0; i--)
            {
                if(bomAList[i].getSt()==MyBomA.stNot){
                    bomAList.Remove(bomAList[i]);
                }
            }

            for (int i=0; i<bomCList.Count; i++)
            {
                bomCList[i].move();
            }
            for(int i=bomCList.Count-1; i>=0; i--)
            {
                if(bomCList[i].getSt()==MyBomC.stNot){
                    bomCList.Remove(bomCList[i]);
                }
            }

            for (int i=0; i<bomPList.Count; i++)
            {
                bomPList[i].move();
            }
            for(int i=bomPList.Count-1; i>=0; i--)
            {
                if(bomPList[i].getSt()==MyBomP.stNot){
                    bomPList.Remove(bomPList[i]);
                }
            }

            for (int i=0; i<bomTList.Count; i++)
            {
                bomTList[i].move();
            }
            for(int i=bomTList.Count-1; i>=0; i--)
            {
                if(bomTList[i].getSt()==MyBomT.stNot){
                    bomTList.Remove(bomTList[i]);
                }
            }

            for (int i=0; i<bomRList.Count; i++)
            {
                bomRList[i].move();
            }
            for(int i=bomRList.Count-1; i>=0; i--)
            {
                if(bomRList[i].getSt()==MyBomR.stNot){
                    bomRList.Remove(bomRList[i]);
                }
            }

            //壁の移動
            for(int i=0; i<kabeList.Count; i++)
            {
                // Walls are stepped every call but never removed; only init rebuilds the list.
                kabeList[i].move();
            }

            // draw later builds the view matrix from the camera and the player's position as
            // moveHit leaves it after clamping.
            cam.move();
        }

        /// <summary>
        /// Loads every resource in turn and returns false at the first failure, leaving the rest
        /// unloaded; returns true once every sound and draw helper has loaded and the map blocks
        /// are laid out.
        /// </summary>
        public bool load(Device aD3dDev, Microsoft.DirectX.DirectSound.Device aSndDev)
        {
            loadFlg = true;
            //======
            //サウンド
            //======
            if(false==maeBgm.load(aSndDev, "Media/Bgm/mae.wav"))
            {
                return false;
            }
            if(false==atoBgm.load(aSndDev, "Media/Bgm/ato.wav"))
            {
                return false;
            }
            if(false==bosBgm.load(aSndDev, "Media/Bgm/boss.wav"))
            {
                return false;
            }
            if(false==clrSe.load(aSndDev, "Media/Se/clr.wav"))
            {
                return false;
            }
            if(false==gateSe.load(aSndDev, "Media/Se/gate.wav"))
            {
                return false;
            }
            if(false==p_bomSe.load(aSndDev, "Media/Se/p_bom.wav"))
            {
                return false;
            }
            if(false==p_dameSe.load(aSndDev, "Media/Se/p_dame.wav"))
            {
                return false;
            }
            if(false==p_downSe.load(aSndDev, "Media/Se/p_down.wav"))
            {
                return false;
            }
            if(false==p_jumpSe.load(aSndDev, "Media/Se/p_jump.wav"))
            {
                return false;
            }
            if(false==p_okiSe.load(aSndDev, "Media/Se/p_oki.wav"))
            {
                return false;
            }
            if(false==p_shotSe.load(aSndDev, "Media/Se/p_shot.wav"))
            {
                return false;
            }
            if(false==t_hitSe.load(aSndDev, "Media/Se/t_hit.wav"))
            {
                return false;
            }
            if(false==ta_bomSe.load(aSndDev, "Media/Se/ta_bom.wav"))
            {
                return false;
            }
            if(false==ta_jumpSe.load(aSndDev, "Media/Se/ta_jump.wav"))
            {
                return false;
            }
            if(false==tb_atkSe.load(aSndDev, "Media/Se/tb_atk.wav"))
            {
                return false;
            }
            if(false==tc_atkSe.load(aSndDev, "Media/Se/tc_atk.wav"))
            {
                return false;
            }
            if(false==tc_bomSe.load(aSndDev, "Media/Se/tc_bom.wav"))
            {
                return false;
            }
            if(false==tc_okiSe.load(aSndDev, "Media/Se/tc_oki.wav"))
            {
                return false;
            }
            if(false==tc_prsSe.load(aSndDev, "Media/Se/tc_prs.wav"))
            {
                return false;
            }
            if(false==tc_prsidoSe.load(aSndDev, "Media/Se/tc_prsido.wav"))
            {
                return false;
            }
            // The lists are filled only after all twenty sounds have loaded, so a load that fails
            // on a sound leaves them empty.
            plyrSeList.Add(p_bomSe);
            plyrSeList.Add(p_dameSe);
            plyrSeList.Add(p_downSe);
            plyrSeList.Add(p_jumpSe);
            plyrSeList.Add(p_okiSe);
            plyrSeList.Add(p_shotSe);
            // moveAI indexes enmyASeList by MyEnemyA.seJump; enmyBSeList holds one entry, read as
            // [0].
            enmyASeList.Add(ta_bomSe);
            enmyASeList.Add(ta_jumpSe);
            enmyBSeList.Add(tb_atkSe);
            // moveAI indexes this list by MyEnemyC.seAtk and MyEnemyC.sePrsido.
            enmyCSeList.Add(tc_atkSe);
            enmyCSeList.Add(tc_bomSe);
            enmyCSeList.Add(tc_okiSe);
            enmyCSeList.Add(tc_prsSe);
            enmyCSeList.Add(tc_prsidoSe);
            enmyCSeList.Add(p_downSe);

            // The draw helpers are loaded after the sounds, each with the Direct3D device, and the
            // first failure ends load.
            if(false==fadeDraw.load(aD3dDev))
            {
                return false;
            }

            if(false==kuriDraw.load(aD3dDev))
            {
                return false;
            }

            if(false==plyrDraw.load(aD3dDev))
            {
                return false;
            }

            if(false==tamaDraw.load(aD3dDev))
            {
                return false;
            }

            if(false==enmyADraw.load(aD3dDev))
            {
                return false;
            }
            if(false==enmyBDraw.load(aD3dDev))
            {
                return false;
            }
            if(false==enmyCDraw.load(aD3dDev))
            {
                return false;
            }

            if(false==bomADraw.load(aD3dDev))
            {
                return false;
            }
            if(false==bomCDraw.load(aD3dDev))
            {
                return false;
            }
            if(false==bomPDraw.load(aD3dDev))
            {
                return false;
            }
            if(false==bomTDraw.load(aD3dDev))
            {
                return false;
            }
            if(false==bomRDraw.load(aD3dDev))
            {
                return false;
            }

            if(false==mapDraw.load(aD3dDev))
            {
                return false;
            }
            if(false==kabeDraw.load(aD3dDev))
            {
                return false;
            }

            //=========
            //ブロック設定
            //=========
            map.setBlk(   0, 1000,    0,   50, 1);
            // Read as an X range, a Z range and a kind, the blocks lay out a zigzag corridor: x
            // 0–1000 across z 0–50, then x 1000–1100 up to z 1150, then x 1100–2250 across z
            // 1050–1150, then x 2100–2250 up to z 2250, then x 2250–3350 into a 300 by 300 room at
            // x 3250–3550, z 2050–2350, with a kind 2 square at each junction.
            map.setBlk(1000, 1100,    0,   50, 2);//障害物で通過不可能
            map.setBlk(1000, 1100,   50, 1050, 1);//通過可能
            map.setBlk(1000, 1100, 1050, 1150, 2);//障害物で通過不可能
            map.setBlk(1100, 2100, 1050, 1150, 1);//通過可能
            map.setBlk(2100, 2250, 1050, 1150, 2);//障害物で通過不可能
            map.setBlk(2100, 2250, 1150, 2150, 1);//通過可能
            map.setBlk(2100, 2250, 2150, 2250, 2);//障害物で通過不可能
            map.setBlk(2250, 3250, 2150, 2250, 1);//通過可能
            map.setBlk(3250, 3350, 2150, 2250, 2);//障害物で通過不可能
            map.setBlk(3250, 3550, 2050, 2350, 1);//通過可能

            return true;
        }

        /// <summary>
        /// Per-frame update. fade and kuri advance first, moveChar moves everything, moveAI changes
        /// enemy states from the new positions, moveHit resolves hits and clamps the player, and
        /// the stage state machine runs last, so a state set in moveChar, such as stFOutO on death,
        /// gets its handler run in this same call. Enemies, hits and events keep running in every
        /// stage state, fades and stKuri included.
        /// </summary>
        public void move(MyKey aKey)
        {
            if(false==loadFlg)
            {
                return;
            }

            //フェードアウトの画像を移動
            fade.move();
            //クリア演出画像を移動
            kuri.move();

            moveChar(aKey);

            moveAI();

            moveHit(aKey);

            switch(getSt()){
            case stNot:
                moveStNot();
                break;
            case stNotC:
                moveStNotC();
                break;
            case stNotO:
                moveStNotO();
                break;
            case stFIn:
                moveStFIn(aKey);
                break;
            case stSel:
                moveStSel(aKey);
                break;
            case stKuri:
                moveStKuri();
                break;
            case stFOut:
                moveStFOut();
                break;
            case stFOutO:
                moveStFOutO();
                break;
            }
        }

        //==================================
        //↓↓↓↓シーン毎ステートマシーンメソッド↓↓↓↓
        //==================================
        private void moveStNot()
        {
            // Each of the three end states works once: on its first call it stops all background
            // music and advances mStSub, and after that it does nothing.
            if(mStSub == 0){
                nextStSub();
                maeBgm.stop();
                atoBgm.stop();
                bosBgm.stop();
            }
        }
        private void moveStNotC()
        {
            if(mStSub == 0){
                maeBgm.stop();
                atoBgm.stop();
                bosBgm.stop();
                nextStSub();
                return;
            }
        }
        private void moveStNotO()
        {
            if(mStSub == 0){
                maeBgm.stop();
                atoBgm.stop();
                bosBgm.stop();
                nextStSub();
            }
        }
        /// <summary>
        /// init leaves the fade in stBlack; the first call restarts it as stBtoN, and play moves on
        /// to stSel once the fade reports stNot.
        /// </summary>
        private void moveStFIn(MyKey aKey)
        {
            if(mStSub == 0){
                fade.init(MyFade.stBtoN, -5.0f, 30);
                nextStSub();
            }else if(mStSub == 1){
                // Polled on each move until the fade has finished; the stSel handler is then
                // called at once so its setup is not put off to the next call.
                if(fade.getSt()==MyFade.stNot){
                    setSt(stSel);
                    moveStSel(aKey);
                }
            }
        }
        /// <summary>
        /// stSel only advances its step counter; the check that matters in this state, the player's
        /// death, lives in moveChar.
        /// </summary>
        private void moveStSel(MyKey aKey)
        {
            if(mStSub == 0){
                nextStSub();
            }
        }
        /// <summary>
        /// Counts move calls from entry. When mCount reaches mCntKuriYoin (120), the boss music
        /// stops, the player, camera and kuri object switch to their own stKuri or stStart modes
        /// and clrSe plays. When it reaches mCntKuriPoze (600), the stage moves to stFOut. Because
        /// the tests are equalities on a counter that rises by one, each event fires once.
        /// </summary>
        private void moveStKuri()
        {
            if(mStSub == 0){
                mCount = 0;
                nextStSub();
            }else if(mStSub == 1){
                mCount++;
                if(mCount==mCntKuriYoin){

                    bosBgm.stop();

                    // Each object's handler is called right after its setSt, the same pattern this
                    // class uses for its own states.
                    plyr.setSt(MyPlayer.stKuri);
                    plyr.moveStKuri();
                    cam.setSt(MyCam.stKuri);
                    cam.moveStKuri();
                    kuri.setSt(MyKuri.stStart);
                    kuri.moveStStart();

                    clrSe.play();
                }

                if(mCount==mCntKuriPoze){
                    setSt(stFOut);
                    moveStFOut();
                }
            }
        }
        /// <summary>
        /// Starts one fade to black, then waits for the fade's stBlack before entering stNot.
        /// </summary>
        private void moveStFOut()
        {
            if(mStSub == 0){
                //フェードアウト開始
                fade.init(MyFade.stNtoB, -5.0f, 30);
                nextStSub();
            }else if(mStSub == 1){
                if(fade.getSt()==MyFade.stBlack){
                    //フェードアウトが終わったら次のシーンへ移行
                    setSt(stNot);
                    moveStNot();
                }
            }
        }
        /// <summary>
        /// Fade-out after the player's death: on entry the fade is set to stNot and the counter
        /// cleared, after 120 move calls a fade to black is started, and once the fade reports
        /// stBlack the stage enters stNotO.
        /// </summary>
        private void moveStFOutO()
        {
            if(mStSub == 0){
                mCount=0;
                fade.setSt(MyFade.stNot);
                nextStSub();
            }else if(mStSub == 1){
                mCount++;
                if(mCount==120){
                    //フェードアウト開始
                    fade.init(MyFade.stNtoB, -5.0f, 120);
                }
                if(fade.getSt()==MyFade.stBlack){
                    //フェードアウトが終わったら次のシーンへ移行
                    setSt(stNotO);
                    moveStNotO();
                }
            }
        }
        //==================================
        //↑↑↑↑シーン毎ステートマシーンメソッド↑↑↑↑
        //==================================

        //弾と敵
        private void moveHitTamaEnemy(MyKey aKey)
        {
            // Each visible bullet is tested against every enemy in a hittable state. Every inner
            // loop stops as soon as the bullet turns stNot, so a bullet damages at most one enemy
            // and the later type loops skip it.
            for(int i=0; i<tamaList.Count; i++)
            {
                if(tamaList[i].getSt()==MyTama.stVis)
                {
                    //=========
                    //タイプAと弾
                    //=========
                    for(int j=0; j<enmyAList.Count && tamaList[i].getSt()==MyTama.stVis; j++)
                    {
                        // Only these type A states can be shot; an enemy in any other state,
                        // stDame included, is not tested.
                        if(enmyAList[j].getSt()==MyEnemyA.stIdo ||
                           enmyAList[j].getSt()==MyEnemyA.stAtk ||
                           enmyAList[j].getSt()==MyEnemyA.stNeru ||
                           enmyAList[j].getSt()==MyEnemyA.stOdrk)
                        {
                            Vector3 vec = enmyAList[j].getHitPos() - tamaList[i].getHitPos();
                            float len = Vector3.Length(vec);

                            // Sphere test on the hit centres: with radii 4 and 10, a distance of
                            // 13.9 is a hit and 14 is not, since the comparison is strict.
                            if(len < tamaList[i].getHitR()+enmyAList[j].getHitR())
                            {
                                // The knockback direction points from bullet to enemy; when the
                                // centres coincide, the bullet's own heading is used instead,
                                // because a zero vector cannot be normalised.
                                if(0.0<len){
                                    enmyAList[j].setRotDame(Vector3.Normalize(vec));
                                }else{
                                    enmyAList[j].setRotDame(tamaList[i].getRot());
                                }

                                // The bullet is only marked stNot here; it stays in tamaList until
                                // the culling loop of the next moveChar.
                                tamaList[i].setSt(MyTama.stNot);tamaList[i].moveStNot();

                                enmyAList[j].setSt(MyEnemyA.stDame);enmyAList[j].moveStDame(enmyASeList);

                                // The MyBomT is placed at the bullet's position, not the enemy's.
                                MyBomT t = new MyBomT();
                                t.setPos(tamaList[i].getPos());
                                t.init();
                                bomTList.Add(t);

                                t_hitSe.play();//敵にヒットした音
                            }
                        }
                    }

                    //=========
                    //タイプBと弾
                    //=========
                    for(int j=0; j<enmyBList.Count && tamaList[i].getSt()==MyTama.stVis; j++)
                    {
                        // Type B can be shot only while moving or attacking.
                        if(enmyBList[j].getSt()==MyEnemyB.stIdo ||
                           enmyBList[j].getSt()==MyEnemyB.stAtk)
                        {
                            Vector3 vec = enmyBList[j].getHitPos() - tamaList[i].getHitPos();
                            float len = Vector3.Length(vec);

                            if(len < tamaList[i].getHitR()+enmyBList[j].getHitR())
                            {
                                if(0.0<len){
                                    enmyBList[j].setRotDame(Vector3.Normalize(vec));
                                }else{
                                    enmyBList[j].setRotDame(tamaList[i].getRot());
                                }

                                tamaList[i].setSt(MyTama.stNot);tamaList[i].moveStNot();

                                enmyBList[j].setSt(MyEnemyB.stDame);enmyBList[j].moveStDame();

                                MyBomT t = new MyBomT();
                                t.setPos(tamaList[i].getPos());
                                t.init();
                                bomTList.Add(t);

                                t_hitSe.play();//敵にヒットした音
                            }
                        }
                    }

                    //=========
                    //タイプCと弾
                    //=========
                    for(int j=0; j<enmyCList.Count && tamaList[i].getSt()==MyTama.stVis; j++)
                    {
                        // Type C cannot be shot while standing (stTati) or in stPrsP, although
                        // stPrsP does hurt the player in moveHitPlyrEnemy.
                        if(enmyCList[j].getSt()==MyEnemyC.stIdo ||
                           enmyCList[j].getSt()==MyEnemyC.stAtk ||
                           enmyCList[j].getSt()==MyEnemyC.stPrsU ||
                           enmyCList[j].getSt()==MyEnemyC.stPrsS ||
                           enmyCList[j].getSt()==MyEnemyC.stPrsD)
                        {
                            Vector3 vec = enmyCList[j].getHitPos() - tamaList[i].getHitPos();
                            float len = Vector3.Length(vec);

                            if(len < tamaList[i].getHitR()+enmyCList[j].getHitR())
                            {
                                if(0.0<len){
                                    enmyCList[j].setRotDame(Vector3.Normalize(vec));
                                }else{
                                    enmyCList[j].setRotDame(tamaList[i].getRot());
                                }

                                tamaList[i].setSt(MyTama.stNot);tamaList[i].moveStNot();

                                enmyCList[j].setSt(MyEnemyC.stDame);enmyCList[j].moveStDame(enmyCSeList);

                                MyBomT t = new MyBomT();
                                t.setPos(tamaList[i].getPos());
                                t.init();
                                bomTList.Add(t);

                                t_hitSe.play();//敵にヒットした音
                            }
                        }
                    }
                }
            }
        }
        //自機と敵
        private void moveHitPlyrEnemy(MyKey aKey)
        {
            // The player can be hurt only while standing, jumping or moving, so damage, shooting
            // and stKuri all make it immune. Each loop also stops once the player is in stDame, so
            // at most one hit lands per call.
            if(plyr.getSt()==MyPlayer.stTati ||
               plyr.getSt()==MyPlayer.stJump ||
               plyr.getSt()==MyPlayer.stIdo)
            {
                //=========
                //タイプAと自機
                //=========
                for(int i=0; i<enmyAList.Count && plyr.getSt()!=MyPlayer.stDame; i++)
                {
                    // Type A hurts the player only in stAtk.
                    if(enmyAList[i].getSt()==MyEnemyA.stAtk)
                    {
                        // Here the vector runs from enemy to player, so the knockback pushes the
                        // player away from the enemy.
                        Vector3 vec = plyr.getHitPos()-enmyAList[i].getHitPos();
                        float len = Vector3.Length(vec);
                        if(len < plyr.getHitR()+enmyAList[i].getHitR())
                        {
                            if(0.0<len){
                                plyr.setRotDame(Vector3.Normalize(vec));
                            }else{
                                plyr.setRotDame(enmyAList[i].getRot());
                            }

                            plyr.setSt(MyPlayer.stDame);plyr.moveStDame(aKey, plyrSeList);

                            // The MyBomR marks the damage at the player's position.
                            MyBomR r = new MyBomR();
                            r.setPos(plyr.getPos());
                            r.init();
                            bomRList.Add(r);

                            plyrSeList[MyPlayer.seDame].play();//自機がダメージを受けた音
                        }
                    }
                }

                //=========
                //タイプBと自機
                //=========
                for(int i=0; i<enmyBList.Count && plyr.getSt()!=MyPlayer.stDame; i++)
                {
                    // Type B hurts the player only in stAtk.
                    if(enmyBList[i].getSt()==MyEnemyB.stAtk)
                    {
                        Vector3 vec = plyr.getHitPos()-enmyBList[i].getHitPos();
                        float len = Vector3.Length(vec);
                        if(len < plyr.getHitR()+enmyBList[i].getHitR())
                        {
                            if(0.0<len){
                                plyr.setRotDame(Vector3.Normalize(vec));
                            }else{
                                plyr.setRotDame(enmyBList[i].getRot());
                            }

                            plyr.setSt(MyPlayer.stDame);plyr.moveStDame(aKey, plyrSeList);

                            MyBomR r = new MyBomR();
                            r.setPos(plyr.getPos());
                            r.init();
                            bomRList.Add(r);

                            plyrSeList[MyPlayer.seDame].play();//自機がダメージを受けた音
                        }
                    }
                }

                //=========
                //タイプCと自機
                //=========
                for(int i=0; i<enmyCList.Count && plyr.getSt()!=MyPlayer.stDame; i++)
                {
                    // Type C hurts in stAtk, stPrsS, stPrsD and stPrsP, but not in stPrsU.
                    if(enmyCList[i].getSt()==MyEnemyC.stAtk ||
                       enmyCList[i].getSt()==MyEnemyC.stPrsS ||
                       enmyCList[i].getSt()==MyEnemyC.stPrsD ||
                       enmyCList[i].getSt()==MyEnemyC.stPrsP)
                    {
                        Vector3 vec = plyr.getHitPos()-enmyCList[i].getHitPos();
                        float len = Vector3.Length(vec);
                        if(len < plyr.getHitR()+enmyCList[i].getHitR())
                        {
                            if(0.0<len){
                                plyr.setRotDame(Vector3.Normalize(vec));
                            }else{
                                plyr.setRotDame(enmyCList[i].getRot());
                            }

                            plyr.setSt(MyPlayer.stDame);plyr.moveStDame(aKey, plyrSeList);

                            MyBomR r = new MyBomR();
                            r.setPos(plyr.getPos());
                            r.init();
                            bomRList.Add(r);

                            plyrSeList[MyPlayer.seDame].play();//自機がダメージを受けた音
                        }
                    }
                }
            }
        }
        //自機とマップ
        private void moveHitPlyrMap()
        {
            //実際の当たり判定もリストとして持っておく
            //各判定を順番に実行する
            for(int i=0; i<map.mHitList.Count; i++){
                // Clamps the player's X and Z into each hit rectangle in turn and leaves Y alone:
                // with the box x 0–1100, z 0–50, a player at (1150, 0, 60) is moved to (1100, 0,
                // 50). Each initMap method calls setHit once after clrHit.
                Vector3 pos = plyr.getPos();
                if(pos.X<map.mHitList[i].getXs()){
                    pos.X = map.mHitList[i].getXs();
                }
                if(map.mHitList[i].getXe()<pos.X){
                    pos.X = map.mHitList[i].getXe();
                }
                if(pos.Z<map.mHitList[i].getZs()){
                    pos.Z = map.mHitList[i].getZs();
                }
                if(map.mHitList[i].getZe()<pos.Z){
                    pos.Z = map.mHitList[i].getZe();
                }
                plyr.setPos(pos);
            }
        }
        //自機とイベント発生場所
        private void moveHitPlyrEve()
        {
            //実際の当たり判定もリストとして持っておく
            //各判定を順番に実行する
            for(int i=0; i<map.mEveList.Count; i++){
                // A zone counts as entered when the player's X and Z lie inside it, edges
                // included. For example, a player walking from (0, 0, 25) along X enters the first
                // zone at x 1000, bkNumber becomes 1 and initMap1 opens x 1000–1100 up to z 1150;
                // the new event list no longer holds the zone just entered.
                Vector3 pos = plyr.getPos();
                MyMapBlk blk = map.mEveList[i];
                if((blk.getXs()<=pos.X && pos.X<=blk.getXe()) &&
                   (blk.getZs()<=pos.Z && pos.Z<=blk.getZe())){
                    // Counts 1 to 5 pick the segment; the third also swaps maeBgm for atoBgm and
                    // the fifth swaps atoBgm for bosBgm. initMap5 adds no event zone, so nothing
                    // raises bkNumber past 5.
                    bkNumber++;
                    if(bkNumber==1){
                        initMap1();
                        initEnemy1();
                        gateSe.play();//扉を開ける音
                    }else if(bkNumber==2){
                        initMap2();
                        initEnemy2();
                        gateSe.play();//扉を開ける音
                    }else if(bkNumber==3){
                        maeBgm.stop();
                        atoBgm.playLoop();
                        initMap3();
                        initEnemy3();
                        gateSe.play();//扉を開ける音
                    }else if(bkNumber==4){
                        initMap4();
                        initEnemy4();
                        gateSe.play();//扉を開ける音
                    }else if(bkNumber==5){
                        atoBgm.stop();
                        bosBgm.playLoop();
                        initMap5();
                        initEnemy5();
                        gateSe.play();//扉を開ける音
                    }
                }
            }
        }
        //自機以外のものにより、自機の移動
        private void moveHit(MyKey aKey)
        {
            //==
            //弾
            //==
            moveHitTamaEnemy(aKey);

            // Contact damage is resolved after bullets, and both run before the map clamp and the
            // event test, so the event zone is checked against the clamped position.
            moveHitPlyrEnemy(aKey);

            //==
            //マップ
            //==
            moveHitPlyrMap();

            //==
            //イベント
            //==
            moveHitPlyrEve();
        }

        /// <summary>
        /// Renders one frame and does nothing before load. The view matrix comes from the camera
        /// and the player's position, and its inverse, mat, maps camera space back to world space.
        /// </summary>
        public void draw(Device aD3dDev)
        {
            if(false==loadFlg)
            {
                return;
            }

            //バックバッファと、Ｚバッファクリア
            aD3dDev.Clear( ClearFlags.Target | ClearFlags.ZBuffer,
                           bkColor,
                           1f,
                           0 );

            //カメラ作成と描画
            Matrix matView = cam.getMat(plyr.getPos());
            aD3dDev.Transform.View = matView;
            // Since mat is the inverse of the view, a world matrix of getMatCam() * mat is
            // cancelled by the view, so the kuri and fade geometry keeps a fixed place relative to
            // the camera.
            Matrix mat = matView;
            mat.Invert();

            //クリア演出描画
            aD3dDev.Transform.World = kuri.getMatCam() * mat;
            kuriDraw.draw(aD3dDev, kuri);

            //プレイヤー描画
            aD3dDev.Transform.World = plyr.getMat();
            // Each model sets the device's World transform before its Draw object renders it; the
            // shadow uses its own matrix from getMatKage.
            plyrDraw.draw(aD3dDev, plyr);
            //↓が自機の影
            aD3dDev.Transform.World = plyr.getMatKage();
            plyrDraw.drawKage(aD3dDev, plyr);

            //弾描画
            for(int i=0; i<tamaList.Count; i++)
            {
                aD3dDev.Transform.World = tamaList[i].getMat();
                tamaDraw.draw(aD3dDev, tamaList[i]);
            }

            //プレス機，影
            for(int i=0; i<enmyAList.Count; i++)
            {
                // Bodies of a type are drawn in one pass and their shadows in a second.
                aD3dDev.Transform.World = enmyAList[i].getMat();
                enmyADraw.draw(aD3dDev, enmyAList[i]);
            }
            for(int i=0; i<enmyAList.Count; i++)
            {
                aD3dDev.Transform.World = enmyAList[i].getMatKage();
                enmyADraw.drawKage(aD3dDev, enmyAList[i]);
            }
            //ラジコン車，影
            for(int i=0; i<enmyBList.Count; i++)
            {
                aD3dDev.Transform.World = enmyBList[i].getMat();
                enmyBDraw.draw(aD3dDev, enmyBList[i]);
            }
            for(int i=0; i<enmyBList.Count; i++)
            {
                aD3dDev.Transform.World = enmyBList[i].getMatKage();
                enmyBDraw.drawKage(aD3dDev, enmyBList[i]);
            }
            //ロボット，影
            for(int i=0; i<enmyCList.Count; i++)
            {
                aD3dDev.Transform.World = enmyCList[i].getMat();
                enmyCDraw.draw(aD3dDev, enmyCList[i]);
            }
            for(int i=0; i<enmyCList.Count; i++)
            {
                enmyCDraw.drawKage(aD3dDev, enmyCList[i]);
            }

            //プレス機爆発描画
            for(int i=0; i<bomAList.Count; i++)
            {
                bomADraw.draw(aD3dDev, bomAList[i]);
            }

            //ロボット爆発
            for(int i=0; i<bomCList.Count; i++)
            {
                bomCDraw.draw(aD3dDev, bomCList[i]);
            }

            //葉っぱ爆発
            for(int i=0; i<bomPList.Count; i++)
            {
                bomPDraw.draw(aD3dDev, bomPList[i]);
            }

            //弾爆発描画
            for(int i=0; i<bomTList.Count; i++)
            {
                // The bullet-hit and damage explosions are given the inverse view matrix mat.
                bomTDraw.draw(aD3dDev, bomTList[i], mat);
            }

            //自機爆発描画
            for(int i=0; i<bomRList.Count; i++)
            {
                bomRDraw.draw(aD3dDev, bomRList[i], mat);
            }

            //壁描画
            for(int i=0; i<kabeList.Count; i++)
            {
                aD3dDev.Transform.World = kabeList[i].getMat();
                kabeDraw.draw(aD3dDev, kabeList[i]);
            }

            //マップ情報を描画
            mapDraw.draw(aD3dDev, map);

            //フェードアウト描画
            aD3dDev.Transform.World = fade.getMatCam() * mat;
            // The fade is drawn after everything else, placed relative to the camera in the same
            // way as kuri.
            fadeDraw.draw(aD3dDev, fade);
        }

        //--------
        //↓↓↓行動を起こすエネミーの行動パターン↓↓↓
        //--------
        private void moveAI()
        {
            //=============
            //タイプAの移動
            //=============
            for(int i=0; i<enmyAList.Count; i++)
            {
                // Distances use only X and Z because Y is zeroed. Type A goes from stNeru to
                // stOdrk inside getHitROdrk and from stIdo to stAtk inside getHitRAtk, and seJump
                // plays on both changes.
                MyEnemyA enmy = enmyAList[i];
                Vector3 len = enmy.getPos() - plyr.getPos();
                len.Y=0;
                float d = Vector3.Length(len);
                if(d<enmy.getHitROdrk() && enmy.getSt()==MyEnemyA.stNeru)
                {
                    enmy.setSt(MyEnemyA.stOdrk);enmy.moveStOdrk(enmyASeList);
                    enmyASeList[MyEnemyA.seJump].play();//エネミーＡが近付いたときの音
                }
                if(d<enmy.getHitRAtk() && enmy.getSt()==MyEnemyA.stIdo)
                {
                    enmy.setSt(MyEnemyA.stAtk);enmy.moveStAtk(enmyASeList);
                    enmyASeList[MyEnemyA.seJump].play();//エネミーＡが近付いたときの音
                }
            }

            //=============
            //タイプBの移動
            //=============
            for(int i=0; i<enmyBList.Count; i++)
            {
                // Type B starts moving from stStp inside getHitRIdo and attacks from stIdo inside
                // getHitRAtk. The second check reads the state just set, so with the player inside
                // both radii a stopped B can reach stAtk in one call, playing only enmyBSeList[0].
                MyEnemyB enmy = enmyBList[i];
                Vector3 len = enmy.getPos() - plyr.getPos();
                len.Y=0;
                float d = Vector3.Length(len);
                if(d<enmy.getHitRIdo() && enmy.getSt()==MyEnemyB.stStp)
                {
                    enmy.setSt(MyEnemyB.stIdo);enmy.moveStIdo();
                    enmyBSeList[0].play();//エネミーＢが動いたときの音
                }
                if(d<enmy.getHitRAtk() && enmy.getSt()==MyEnemyB.stIdo)
                {
                    enmy.setSt(MyEnemyB.stAtk);enmy.moveStAtk();
                }
            }

            //=============
            //タイプCの移動
            //=============
            for(int i=0; i<enmyCList.Count; i++)
            {
                MyEnemyC enmy = enmyCList[i];
                // For type C the vector runs from enemy to player, so Normalize(len) turns the
                // enemy to face the player.
                Vector3 len = plyr.getPos() - enmy.getPos();
                //進行方向だけの処理
                len.Y=0;
                float d = Vector3.Length(len);

                //====================
                //エネミーＣのＡＩステート
                //0:パトロールエリア
                //1:待機エリア
                //====================
                if(enmy.getStAi()==MyEnemyC.stAiNor)//パトロールエリアの処理
                {
                    // In the stAiNor AI state, a standing or moving C turns and attacks inside
                    // getHitRAtk; outside it, a standing C starts moving and a moving C turns
                    // toward the player again on every call.
                    if(d<enmy.getHitRAtk()){
                        if(enmy.getSt()==MyEnemyC.stIdo ||
                           enmy.getSt()==MyEnemyC.stTati){
                            enmy.setRot(Vector3.Normalize(len));
                            enmy.setSt(MyEnemyC.stAtk);enmy.moveStAtk(enmyCSeList);
                            enmyCSeList[MyEnemyC.seAtk].play();//エネミーＣが攻撃したときの音
                        }
                    }else{
                        if(enmy.getSt()==MyEnemyC.stTati){
                            enmy.setRot(Vector3.Normalize(len));
                            enmy.setSt(MyEnemyC.stIdo);enmy.moveStIdo(enmyCSeList);
                        }
                        if(enmy.getSt()==MyEnemyC.stIdo){
                            enmy.setRot(Vector3.Normalize(len));
                        }
                    }
                }else if(enmy.getSt()==MyEnemyC.stTati)//待機エリアの処理
                {
                    // In any other AI state only a standing C reacts: it stores the player's
                    // present position as its stPrsU target and enters stPrsU, playing sePrsido.
                    enmy.setPosTarPrsU(plyr.getPos()); enmy.setSt(MyEnemyC.stPrsU);enmy.moveStPrsU(enmyCSeList);
                    enmyCSeList[MyEnemyC.sePrsido].play();//エネミーＣが攻撃したときの音
                }
            }
        }
        //=================
        //エネミーＡオブジェクト作成
        //=================
        private void setEa(float aX, float aZ, float aRx, float aRz)
        {
            // init runs before setPos and setRot, so the placement given here overrides whatever
            // init sets; every enemy starts at Y 0 with a facing in the XZ plane.
            MyEnemyA enmy = new MyEnemyA();
            enmy.init();
            enmy.setPos(new Vector3(aX, 0, aZ));
            enmy.setRot(new Vector3(aRx, 0, aRz));
            enmyAList.Add(enmy);
        }
        //=================
        //エネミーＢオブジェクト作成
        //=================
        private void setEb(float aX, float aZ, float aRx, float aRz)
        {
            // Same order as setEa, for type B.
            MyEnemyB enmy = new MyEnemyB();
            enmy.init();
            enmy.setPos(new Vector3(aX, 0, aZ));
            enmy.setRot(new Vector3(aRx, 0, aRz));
            enmyBList.Add(enmy);
        }
        //=================
        //エネミーＣオブジェクト作成
        //=================
        private void setEc(float aX, float aZ, float aRx, float aRz)
        {
            // Same order as setEa, for type C.
            MyEnemyC enmy = new MyEnemyC();
            enmy.init();
            enmy.setPos(new Vector3(aX, 0, aZ));
            enmy.setRot(new Vector3(aRx, 0, aRz));
            enmyCList.Add(enmy);
        }
        //=================
        //敵配置
        //=================
        //=================
        //エネミーＡ（最初）
        //=================
        private void initEnemy0()
        {
            //地面の高さ
            float h = 0, w = 25;
            //旋回に必要な座標
            float hw = w - 14, hh = w + 14;
            //単位ベクトル
            float unitX = -1, unitZ = 0;

            // h and w here are an X offset and a centre Z: w 25 is the middle of the first
            // corridor (z 0–50), and hw and hh are 11 and 39, 14 either side of it. Every enemy
            // faces -X, toward the start at x 0, and type B repeats the type A layout 300 units
            // further along X.
            enmyAList.Clear();
            enmyBList.Clear();
            enmyCList.Clear();
            //地面が0
            setEa(h+200, w,  unitX, unitZ);
            setEa(h+300, hw, unitX, unitZ);
            setEa(h+300, hh, unitX, unitZ);
            setEa(h+400, w,  unitX, unitZ);
            setEa(h+430, hw, unitX, unitZ);
            setEa(h+430, hh, unitX, unitZ);
            //↓同一ブロック上配置
            setEb(h+500, w,  unitX, unitZ);
            setEb(h+600, hw, unitX, unitZ);
            setEb(h+600, hh, unitX, unitZ);
            setEb(h+700, w,  unitX, unitZ);
            setEb(h+730, hw, unitX, unitZ);
            setEb(h+730, hh, unitX, unitZ);
        }
        //=================
        //エネミーＡ
        //=================
        private void initEnemy1()
        {
            //地面の高さ
            float h = 50, h2 = 1050;
            //旋回に必要な座標
            float hw = h2 - 12, hh = h2 + 12;
            //単位ベクトル
            float unitX = 0, unitZ = -1;

            //一つサイズがある
            float size = 18;
            // This corridor runs along Z at x 1000–1100, so X comes from h2 (1050) and its
            // offsets, hw 1038, hh 1062, hw2 1014 and hh2 1086, while Z is 50 plus the step; every
            // enemy faces -Z.
            float hw2  = h2 - size*2, hh2  = h2 + size*2;

            enmyAList.Clear();
            enmyBList.Clear();
            enmyCList.Clear();
            setEa(h2, h+200, unitX, unitZ);
            setEa(hw, h+300, unitX, unitZ);
            setEa(hh, h+300, unitX, unitZ);
            setEa(hw2, h+300, unitX, unitZ);
            setEa(hh2, h+300, unitX, unitZ);
            setEa(h2, h+400, unitX, unitZ);
            setEa(hw, h+430, unitX, unitZ);
            setEa(hh, h+430, unitX, unitZ);
            setEa(hw2, h+430, unitX, unitZ);
            setEa(hh2, h+430, unitX, unitZ);
            //↓同一ブロック上配置
            setEb(h2, h+500, unitX, unitZ);
            setEb(hw, h+600, unitX, unitZ);
            setEb(hh, h+600, unitX, unitZ);
            setEb(hw2, h+600, unitX, unitZ);
            setEb(hh2, h+600, unitX, unitZ);
            setEb(h2, h+700, unitX, unitZ);
            setEb(hw, h+730, unitX, unitZ);
            setEb(hh, h+730, unitX, unitZ);
            setEb(hw2, h+730, unitX, unitZ);
            setEb(hh2, h+730, unitX, unitZ);
        }
        //=================
        //エネミーＡ
        //=================
        private void initEnemy2()
        {
            //地面の高さ
            float h = 1100, h2 = 1100;
            //旋回に必要な座標
            float hw = h2 - 42;
            // Lanes at z 1058, 1086, 1114 and 1142 across the z 1050–1150 corridor, with X from
            // 1400 to 1830 in three staggered groups of four, all type A facing -X.
            float hh = h2 - 14;
            float ww = h2 + 14;
            float ww2= h2 + 42;
            //単位ベクトル
            float unitX = -1, unitZ = 0;

            enmyAList.Clear();
            enmyBList.Clear();
            enmyCList.Clear();
            setEa(h+300, ww2, unitX, unitZ);
            setEa(h+310, ww,  unitX, unitZ);
            setEa(h+320, hh,  unitX, unitZ);
            setEa(h+330, hw,  unitX, unitZ);
            //↓壁の下だけに配置
            setEa(h+500, hw,  unitX, unitZ);
            setEa(h+510, hh,  unitX, unitZ);
            setEa(h+520, ww,  unitX, unitZ);
            setEa(h+530, ww2, unitX, unitZ);
            setEa(h+700, ww2, unitX, unitZ);
            setEa(h+710, ww,  unitX, unitZ);
            setEa(h+720, hh,  unitX, unitZ);
            setEa(h+730, hw,  unitX, unitZ);
        }
        //=================
        //エネミーＡ
        //=================
        private void initEnemy3()
        {
            //地面の高さ
            float h = 1150, h2 = 2175;
            //旋回に必要な座標
            float hw = h2 - 18, hh = h2 + 18;
            //単位ベクトル
            float unitX = 0, unitZ = -1;

            //一つサイズがある
            float size = 54;
            // X lanes around 2175, namely hw 2157, hh 2193, hw2 2121 and hh2 2229, inside x
            // 2100–2250; Z runs from 1350 to 1880, mixing types A and B, all facing -Z.
            float hw2  = h2 - size, hh2  = h2 + size;


            enmyAList.Clear();
            enmyBList.Clear();
            enmyCList.Clear();
            setEa(h2, h+200, unitX, unitZ);
            setEa(hw, h+300, unitX, unitZ);
            setEa(hh, h+300, unitX, unitZ);
            setEb(hw2, h+330, unitX, unitZ);
            setEb(hh2, h+330, unitX, unitZ);
            //↓壁の下だけに配置
            setEa(hw, h+430, unitX, unitZ);
            setEb(hh, h+430, unitX, unitZ);
            setEa(hw2, h+430, unitX, unitZ);
            setEb(hh2, h+430, unitX, unitZ);

            //↓同一ブロック上配置
            setEa(hw, h+600, unitX, unitZ);
            setEa(hh, h+600, unitX, unitZ);
            setEb(hw2, h+630, unitX, unitZ);
            setEb(hh2, h+630, unitX, unitZ);
            setEa(hw, h+730, unitX, unitZ);
            setEb(hh, h+730, unitX, unitZ);
            setEa(hw2, h+730, unitX, unitZ);
            setEb(hh2, h+730, unitX, unitZ);
        }
        //=================
        //エネミーＡ
        //=================
        private void initEnemy4()
        {
            //地面の高さ
            float h = 2250, h2 = 2200;
            //旋回に必要な座標
            float hw = h2 - 14, hh = h2 + 14;
            //単位ベクトル
            float unitX = -1, unitZ = 0;

            // hw and hh give Z lanes 2186 and 2214; hw2 and hh2 are both 2260, so the two B
            // enemies of each pair differ only in X. Type A faces -X and type B faces -Z, with X
            // from 2550 to 3050.
            float hw2  = h2 + 60;  float hh2  = h2 + 60;

            enmyAList.Clear();
            enmyBList.Clear();
            enmyCList.Clear();
            setEa(h+300, hw, unitX, unitZ);
            setEa(h+300, hh, unitX, unitZ);
            //↓壁の下だけに配置
            setEb(h+350, hw2,   0, -1);
            setEb(h+400, hh2,   0, -1);
            setEa(h+500, hw, unitX, unitZ);
            setEa(h+500, hh, unitX, unitZ);
            setEb(h+550, hw2,   0, -1);
            setEb(h+600, hh2,   0, -1);
            setEa(h+700, hw, unitX, unitZ);
            setEa(h+700, hh, unitX, unitZ);
            //↓壁の下だけに配置
            setEb(h+750, hw2,   0, -1);
            setEb(h+800, hh2,   0, -1);
        }
        //=================
        //エネミーＡ
        //=================
        private void initEnemy5()
        {
            //地面の高さ
            float h = 3400, h2 = 2200;
            //旋回に必要な座標
            float hw = h2 - 100;//左
            float hh = h2 + 100;//右
            float ww = h2 - 50; //前
            float ww2= h2 + 50; //後ろ
            //単位ベクトル
            float unitX = -1, unitZ = 0;
            // Final room around (3400, 2200): four A in a line at x 3500 facing -X, four at z 2300
            // facing -Z, four at z 2100 facing +Z, and one C at the centre facing -X.
            float unitX2 =0.0f, unitZ2 =-1;
            float unitX3 =0.0f, unitZ3 =1;

            enmyAList.Clear();
            enmyBList.Clear();
            enmyCList.Clear();

            //座標マイナスで前
            setEa(h+100, hw, unitX, unitZ);
            setEa(h+100, ww, unitX, unitZ);
            setEa(h+100, ww2, unitX, unitZ);
            setEa(h+100, hh, unitX, unitZ);

            setEa(h-80, hh, unitX2, unitZ2);
            setEa(h-50, hh, unitX2, unitZ2);
            setEa(h+50, hh, unitX2, unitZ2);
            setEa(h+80, hh, unitX2, unitZ2);

            //マイナスで後
            setEa(h-80, hw, unitX3, unitZ3);
            setEa(h-50, hw, unitX3, unitZ3);
            setEa(h+50, hw, unitX3, unitZ3);
            setEa(h+80, hw, unitX3, unitZ3);

            //エネミーＣ
            setEc(3400.0f, 2200.0f, unitX, unitZ);
        }

        /// <summary>
        /// Each initMap method replaces the single collision box and the single event zone. Segment
        /// 0 lets the player move within x 0–1100, z 0–50, and its event zone is the last 100 units
        /// of X.
        /// </summary>
        private void initMap0()
        {
            map.clrHit();	//当たり判定クリア
            map.clrEve();	//イベント判定クリア
            bkColor = Color.Black;//背景色黒
            //================
            //初期のマップ用当たり判定
            //================
            map.setHit(    0, 1100,    0,   50);
            map.setEve(1000, 1100,    0,   50);
        }
        /// <summary>
        /// Opens x 1000–1100 from z 0 to 1150, calls setTo on walls 0 and 1, and sets the camera to
        /// stYtoT, stepping it once so the new mode applies in this call.
        /// </summary>
        private void initMap1()
        {
            map.clrHit();	//当たり判定クリア
            map.clrEve();	//イベント判定クリア
            bkColor = Color.Black;//背景色黒
            //================
            //１つ目のマップ用当たり判定
            //================
            map.setHit( 1000, 1100,    0, 1150);
            map.setEve( 1000, 1100, 1050, 1150);

            //壁の設置
            kabeList[0].setTo();
            kabeList[1].setTo();

            cam.setSt(MyCam.stYtoT);	//カメラステート→追尾状態
            cam.move();
        }
        /// <summary>
        /// Opens x 1000–2250 across z 1050–1150, uses walls 2 and 3, and switches the camera back
        /// with stTtoY.
        /// </summary>
        private void initMap2()
        {
            map.clrHit();	//当たり判定クリア
            map.clrEve();	//イベント判定クリア
            bkColor = Color.Black;//背景色黒
            //================
            //２つ目のマップ用当たり判定
            //================
            map.setHit( 1000, 2250, 1050, 1150);
            map.setEve( 2100, 2250, 1050, 1150);

            //壁の設置
            kabeList[2].setTo();
            kabeList[3].setTo();

            cam.setSt(MyCam.stTtoY);	//カメラステート→追尾状態
            cam.move();
        }
        /// <summary>
        /// Opens x 2100–2250 from z 1050 to 2250 with walls 4 and 5, camera stYtoT.
        /// </summary>
        private void initMap3()
        {
            map.clrHit();	//当たり判定クリア
            map.clrEve();	//イベント判定クリア
            bkColor = Color.Black;//背景色黒
            //================
            //３つ目のマップ用当たり判定
            //================
            map.setHit( 2100, 2250, 1050, 2250);
            map.setEve( 2100, 2250, 2150, 2250);

            //壁の設置
            kabeList[4].setTo();
            kabeList[5].setTo();

            cam.setSt(MyCam.stYtoT);	//カメラステート→追尾状態
            cam.move();
        }
        /// <summary>
        /// Opens x 2100–3350 across z 2150–2250 with walls 6 and 7, camera stTtoY.
        /// </summary>
        private void initMap4()
        {
            map.clrHit();	//当たり判定クリア
            map.clrEve();	//イベント判定クリア
            bkColor = Color.Black;//背景色黒
            //================
            //４つ目のマップ用当たり判定
            //================
            map.setHit( 2100, 3350, 2150, 2250);
            map.setEve( 3250, 3350, 2150, 2250);

            //壁の設置
            kabeList[6].setTo();
            kabeList[7].setTo();

            cam.setSt(MyCam.stTtoY);	//カメラステート→追尾状態

            cam.move();
        }
        /// <summary>
        /// Confines the player to the room x 3250–3550, z 2050–2350 and adds no event zone, so
        /// bkNumber stops at 5; finFlg makes the next type C removal end the stage.
        /// </summary>
        private void initMap5()
        {
            map.clrHit();	//当たり判定クリア
            map.clrEve();	//イベント判定クリア
            bkColor = Color.Black;//背景色黒
            //================
            //５つ目のマップ用当たり判定
            //================
            map.setHit( 3250, 3550, 2050, 2350);

            //壁の設置
            kabeList[8].setTo();

            cam.setSt(MyCam.stYtoB);	//カメラステート変更

            cam.move();

            finFlg = true;//ゴールしたので雑魚を倒したらクリア
        }

        /// <summary>
        /// Adds a wall at fixed Z aZ spanning aS to aE along X; initTate below is the same at fixed
        /// X aX spanning along Z.
        /// </summary>
        private void initYoko(int aSt, float aZ, float aS, float aE)
        {
            MyKabe kabe = new MyKabe();
            kabe.initYoko(aSt, aZ, aS, aE);
            kabeList.Add(kabe);
        }
        private void initTate(int aSt, float aX, float aS, float aE)
        {
            MyKabe kabe = new MyKabe();
            kabe.initTate(aSt, aX, aS, aE);
            kabeList.Add(kabe);
        }
        private void initKabe()
        {
            //=====
            //壁
            //=====
            initTate(MyKabe.stDw, 1000,    0,   50);
            // Nine walls in corridor order, two at each junction and one where the room begins:
            // index 0 at x 1000 across z 0–50, index 1 at z 50 across x 1000–1100, up to index 8
            // at x 3250 across z 2150–2250.
            initYoko(MyKabe.stUp,   50, 1000, 1100);
            initTate(MyKabe.stUp, 1100, 1050, 1150);
            initYoko(MyKabe.stDw, 1050, 1000, 1100);
            initTate(MyKabe.stDw, 2100, 1050, 1150);
            initYoko(MyKabe.stUp, 1150, 2100, 2250);
            initTate(MyKabe.stUp, 2250, 2150, 2250);
            initYoko(MyKabe.stDw, 2150, 2100, 2250);
            initTate(MyKabe.stDw, 3250, 2150, 2250);
        }

        /// <summary>
        /// Resets the stage for a new run: clears every list, places the segment 0 enemies and map,
        /// rebuilds the walls, resets the player, camera, bkNumber and finFlg, and starts maeBgm.
        /// Does nothing before load.
        /// </summary>
        public void init()
        {
            if(false==loadFlg)
            {
                return;
            }

            // The fade starts black; stFIn, set below, turns it into a fade-in on the next move.
            fade.init(MyFade.stBlack, -5.0f, 30);
            kuri.init();
            plyr.init();
            // (0, 0, 25) is the start of the first corridor, midway across its z 0–50 width.
            plyr.setPos(new Vector3(0, 0, 25));
            tamaList.Clear();
            bomAList.Clear();
            bomCList.Clear();
            bomPList.Clear();
            bomTList.Clear();
            bomRList.Clear();
            enmyAList.Clear();
            enmyBList.Clear();
            enmyCList.Clear();
            initEnemy0();
            initMap0();
            // Walls are rebuilt after initMap0, which does not touch them, and before any event
            // can call initMap1.
            kabeList.Clear();
            initKabe();
            cam.init();
            setSt(stFIn);

            // With bkNumber at 0, the first event zone builds segment 1 again.
            bkNumber = 0;
            finFlg = false;

            maeBgm.playLoop();
        }
    }
}
