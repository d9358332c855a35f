/*
 * Runs the ending screen. load prepares sounds, drawers and one floor block. init lines up the
 * player and one of each enemy type and starts the music, and move and draw then run once per
 * frame. The scene fades in from black, waits for the C key, plays a sound and fades back to
 * black. It then stops the music in stNot. Actors are updated every frame whatever the scene
 * state, so they keep moving during fades. init, move and draw return early until load has been
 * called.
 */
using System.Collections.Generic;

namespace ActGame {
	/// <summary>
	/// エンド場面
	/// </summary>
	class MySceneEnd : MySt {
		// エンド場面の状態
		public const int stNot = 0; // 処理なし
		public const int stFIn = 1; // フェードイン→stSel
		public const int stSel = 2; // 操作可能
		public const int stFOut = 3; // フェードアウトstNot

		private bool loadFlg; // 読込みフラグ

		private MyFadeDraw fadeDraw =       new MyFadeDraw();
		private MyFade     fade =           new MyFade();
		private MyMakerDraw makerDraw =     new MyMakerDraw();
		private MyMaker		 maker =          new MyMaker();
		private MyPlayerDraw plyrDraw =     new MyPlayerDraw();
		private MyPlayer		 plyr =           new MyPlayer();
		private MyEnemyADraw enmyADraw =    new MyEnemyADraw();
		private List<MyEnemyA> enmyAList =  new List<MyEnemyA>();
		private MyEnemyBDraw enmyBDraw =    new MyEnemyBDraw();
		private List<MyEnemyB> enmyBList =  new List<MyEnemyB>();
		private MyEnemyCDraw enmyCDraw =    new MyEnemyCDraw();
		private List<MyEnemyC> enmyCList =  new List<MyEnemyC>();
		private MyMapDraw    mapDraw =       new MyMapDraw();
		private MyMap        map =           new MyMap();
		private MySound      bgm =           new MySound();
		private MySound      curonSe =       new MySound();

		/// <summary>
		/// 読込み
		/// </summary>
		/// <param name="aD3dDev">Ｄ３Ｄデバイス</param>
		/// <param name="aSndDev">サウンドデバイス</param>
		public bool load(Microsoft.DirectX.Direct3D.Device aD3dDev,
										 Microsoft.DirectX.DirectSound.Device aSndDev) {
			loadFlg = true;

			if (!bgm.load(aSndDev, "Media/Bgm/end.wav")) {
				return false;
			}
			if (!curonSe.load(aSndDev, "Media/Se/curon.wav")) {
				return false;
			}

			if (!fadeDraw.load(aD3dDev))	return false;
			if (!makerDraw.load(aD3dDev)) return false;
			if (!plyrDraw.load(aD3dDev))	return false;
			if (!enmyADraw.load(aD3dDev)) return false;
			if (!enmyBDraw.load(aD3dDev)) return false;
			if (!enmyCDraw.load(aD3dDev)) return false;
			if (!mapDraw.load(aD3dDev))   return false;

			// Adds one type-1 floor block spanning X -1000..1000 and Z -50..50, with Y from 0 to
			// -50 by setRect's defaults.
			map.setBlk(-1000f, 1000f, -50f, 50f, 1);

			return true;
		}

		/// <summary>
		/// 初期化
		/// </summary>
		public void init() {
			if (!loadFlg) {
				return;
			}

			// The fade starts fully black, so nothing shows before moveStFIn starts the fade-in.
			fade.init(MyFade.stBlack, -10f, 30);
			enmyAList.Clear();
			enmyBList.Clear();
			enmyCList.Clear();

			maker.init();
			plyr.init();
			plyr.setSt(MyPlayer.stAtWk);
			// Everyone faces -X in a row along X: the player at -50, enemy A at -25, enemy B at 10
			// and 20 up, and enemy C at 45.
			plyr.setPos(new Microsoft.DirectX.Vector3(-50f, 0f, 0f));
			plyr.setRot(new Microsoft.DirectX.Vector3(-1f, 0f, 0f));

			MyEnemyA enmyA = new MyEnemyA();
			enmyA.init();
			enmyA.setSt(MyEnemyA.stAtWk);
			enmyA.setPos(new Microsoft.DirectX.Vector3(-25f, 0f, 0f));
			enmyA.setRot(new Microsoft.DirectX.Vector3(-1f, 0f, 0f));
			enmyAList.Add(enmyA);

			MyEnemyB enmyB = new MyEnemyB();
			enmyB.init();
			enmyB.setSt(MyEnemyB.stAtWk);
			enmyB.setPos(new Microsoft.DirectX.Vector3(10f, 20f, 0f));
			enmyB.setRot(new Microsoft.DirectX.Vector3(-1f, 0f, 0f));
			enmyBList.Add(enmyB);

			MyEnemyC enmyC = new MyEnemyC();
			enmyC.init();
			enmyC.setSt(MyEnemyC.stAtWk);
			enmyC.setPos(new Microsoft.DirectX.Vector3(45f, 0f, 0f));
			enmyC.setRot(new Microsoft.DirectX.Vector3(-1f, 0f, 0f));
			enmyCList.Add(enmyC);

			// This only selects the fade-in state; moveStFIn starts the actual fade on a later
			// move() call.
			setSt(stFIn);
			bgm.playLoop();
		}

		/// <summary>
		/// 移動
		/// </summary>
		/// <param name="aKey">キー情報</param>
		public void move(MyKey aKey) {
			if (!loadFlg) {
				return;
			}

			// All actors update before the state step, so they animate through the fades and the
			// waiting state alike.
			fade.move();
			maker.move(); 
			plyr.moveEnd();
			for (int i=0; i<enmyAList.Count; i++) { enmyAList[i].moveEnd(); }
			for (int i=0; i<enmyBList.Count; i++) { enmyBList[i].moveEnd(); }
			for (int i=0; i<enmyCList.Count; i++) { enmyCList[i].moveEnd(); }

			switch (getSt()) {
				case stNot: // 処理なし
					moveStNot();
					break;
				case stFIn: // フェードイン
					moveStFIn(aKey);
					break;
				case stSel: // 操作可能
					moveStSel(aKey);
					break;
				case stFOut: // フェードアウト
					moveStFOut();
					break;
			}
		}
		/// <summary>
		/// 状態が｢処理なし｣の時の移動
		/// </summary>
		private void moveStNot() {
			switch (mStSub) {
				case 0:
					bgm.stop();
					nextStSub();
					break;
				case 1:
					break;
			}
		}
		/// <summary>
		/// 状態が｢フェードイン｣の時の移動
		/// </summary>
		/// <param name="aKey">キー情報</param>
		private void moveStFIn(MyKey aKey) {
			switch (mStSub) {
				case 0:
					fade.init(MyFade.stBtoN, -10f, 30);
					nextStSub();
					break;
				case 1:
					// When the fade reaches stNot, control passes to the waiting state within the
					// same frame.
					if (fade.getSt() == MyFade.stNot) {
						setSt(stSel);
						moveStSel(aKey);
					}
					break;
			}
		}
		/// <summary>
		/// 状態が｢操作可能｣の時の移動
		/// </summary>
		/// <param name="aKey">キー情報</param>
		private void moveStSel(MyKey aKey) {
			switch (mStSub) {
				case 0:
					// Sets the maker's state once on entering, and moves it once right away.
					maker.setSt(MyMaker.stEStart);
					maker.move();
					nextStSub();
					break;
				case 1:
					// The C key ends the scene. The fade-out is set up first, then the sound plays
					// in the same frame.
					if (aKey.getOn(aKey.keyC)) {
						setSt(stFOut);
						moveStFOut();
						curonSe.play();
					}
					break;
			}
		}
		/// <summary>
		/// 状態が｢フェードアウト｣の時の移動
		/// </summary>
		private void moveStFOut() {
			switch (mStSub) {
				case 0:
					fade.init(MyFade.stNtoB, -10f, 30);
					nextStSub();
					break;
				case 1:
					// When the fade reaches stBlack, the scene switches to stNot, whose first step
					// stops the music.
					if (fade.getSt() == MyFade.stBlack) {
						setSt(stNot);
						moveStNot();
					}
					break;
			}
		}

		/// <summary>
		/// 描画
		/// </summary>
		/// <param name="aD3dDev">Ｄ３Ｄデバイス</param>
		public void draw(Microsoft.DirectX.Direct3D.Device aD3dDev) {
			if (!loadFlg) {
				return;
			}

			aD3dDev.Clear(
				Microsoft.DirectX.Direct3D.ClearFlags.Target |
				Microsoft.DirectX.Direct3D.ClearFlags.ZBuffer,
				System.Drawing.Color.Black, 1.0f, 0);

			// The camera sits at (0,20,-100) and looks at (0,30,0) with +Y up, in left-handed
			// coordinates.
			Microsoft.DirectX.Matrix viewMat = 
				Microsoft.DirectX.Matrix.LookAtLH(
				new Microsoft.DirectX.Vector3(0.0f, 20f, -100f), 
				new Microsoft.DirectX.Vector3(0f, 30f, 0.0f), 
				new Microsoft.DirectX.Vector3(0.0f, 1f, 0.0f));

			aD3dDev.Transform.View = viewMat;

			Microsoft.DirectX.Matrix camMat = viewMat;
			// The inverted view is the camera's own world matrix, used below to place the fade
			// relative to the camera.
			camMat.Invert();

			// Each draw call uses the world matrix set just before it, so this set-then-draw order
			// matters.
			aD3dDev.Transform.World = maker.getMat();
			makerDraw.draw(aD3dDev, maker);

			aD3dDev.Transform.World = plyr.getMat();
			plyrDraw.draw(aD3dDev, plyr);

			aD3dDev.Transform.World = plyr.getMatKage();
			plyrDraw.drawKage(aD3dDev, plyr);

			for (int i=0; i<enmyAList.Count; i++) {
				aD3dDev.Transform.World = enmyAList[i].getMat();
				enmyADraw.draw(aD3dDev, enmyAList[i]);
			}
			for (int i=0; i<enmyAList.Count; i++) {
				aD3dDev.Transform.World = enmyAList[i].getMatKage();
				enmyADraw.drawKage(aD3dDev, enmyAList[i]);
			}
			for (int i=0; i<enmyBList.Count; i++) {
				aD3dDev.Transform.World = enmyBList[i].getMat();
				enmyBDraw.draw(aD3dDev, enmyBList[i]);
			}
			for (int i=0; i<enmyBList.Count; i++) {
				aD3dDev.Transform.World = enmyBList[i].getMatKage();
				enmyBDraw.drawKage(aD3dDev, enmyBList[i]);
			}
			for (int i=0; i<enmyCList.Count; i++) {
				aD3dDev.Transform.World = enmyCList[i].getMat();
				enmyCDraw.draw(aD3dDev, enmyCList[i]);
			}
			for (int i=0; i<enmyCList.Count; i++) {
				enmyCDraw.drawKage(aD3dDev, enmyCList[i]);
			}

			mapDraw.draw(aD3dDev, map);

			// The fade is drawn last so it covers everything else. Its camera-relative matrix
			// times camMat gives its world matrix.
			aD3dDev.Transform.World =
				fade.getMatCam() * camMat;
			fadeDraw.draw(aD3dDev, fade);
		}
	};
}
