/*
 * Models a wall that rests either sunk below or raised, and slides between the two over mCntTo
 * frames. initTate or initYoko lays it along Z or X and sets the starting state. setTo starts a
 * slide from either resting state. move(), called once per frame, drives the slide and snaps to
 * the end height. getMat combines length, height, thickness, facing and position into a world
 * matrix.
 */
namespace ActGame {
	// カベクラス
	class MyKabe : MySt {
		public const int stNot =     0; // 処理なし
		public const int stDw =      1; // 沈んでいる
		public const int stUp =      2; // 出ている
		public const int stDwToUp =  3; // 沈み中 → 出る
		public const int stUpToDw =  4; // 出中 → 沈む

		Microsoft.DirectX.Vector3 mPos; // 位置
		Microsoft.DirectX.Vector3 mRot; // 回転
		float mSize = 50; // 長さ
		int   mCount; // カウント

		float mW = 5; // 横
		float mH = 50; // 高さ

		int mCntTo = 30; // 動いてる時間

		/// <summary>
		/// ワールド変換行列を取得
		/// </summary>
		/// <returns>ワールド変換行列</returns>
		public Microsoft.DirectX.Matrix getMat() {
			Microsoft.DirectX.Matrix m = new Microsoft.DirectX.Matrix();

			// 大きさ
			Microsoft.DirectX.Matrix t = Microsoft.DirectX.Matrix.Scaling(mSize-0.5f, mH, mW);

			// 回転
			Microsoft.DirectX.Vector3 dir = Microsoft.DirectX.Vector3.Normalize(mRot); // 向きベクトル
			Microsoft.DirectX.Vector3 up  = new Microsoft.DirectX.Vector3(0, 1, 0); // 上ベクトル
			// The facing vector is local Z and up is fixed, so side = up × dir is local X.
			// initTate's mRot (1,0,0) gives side (0,0,-1), so the length runs along Z. initYoko's
			// (0,0,1) gives side (1,0,0), so the length runs along X.
			Microsoft.DirectX.Vector3 side = Microsoft.DirectX.Vector3.Cross(up, dir); // 横ベクトル
			side = Microsoft.DirectX.Vector3.Normalize(side);
			m.M11 = side.X;
			m.M12 = side.Y;
			m.M13 = side.Z;
			m.M14 = 0;
			m.M21 = up.X;
			m.M22 = up.Y;
			m.M23 = up.Z;
			m.M24 = 0;
			m.M31 = dir.X;
			m.M32 = dir.Y;
			m.M33 = dir.Z;
			m.M34 = 0;

			// 移動
			m.M41 = mPos.X;
			m.M42 = mPos.Y;
			m.M43 = mPos.Z;
			m.M44 = 1;
			// Multiply makes t = t * m, so scaling applies before rotation and translation in
			// row-vector order.
			t.Multiply(m);

			return t;
		}

		/// <summary>
		/// 初期化（縦）
		/// </summary>
		/// <param name="aSt">状態</param>
		/// <param name="aX">位置Ｘ</param>
		/// <param name="aS">縦開始</param>
		/// <param name="aE">縦終了</param>
		public void initTate(int aSt, float aX, float aS, float aE) {
			setSt(aSt);
			mRot = new Microsoft.DirectX.Vector3(1f,0f,0f);

			// For example, initTate(st, 100, 0, 200) gives length 200, X 97.5 and Z 100. Y is left
			// to the state handlers.
			mSize    = aE - aS;
			mPos.X   = aX - mW / 2f;
			mPos.Z   = (aE + aS)/2f;
		}

		/// <summary>
		/// 初期化（横）
		/// </summary>
		/// <param name="aSt">状態</param>
		/// <param name="aZ">位置Ｚ</param>
		/// <param name="aS">横開始</param>
		/// <param name="aE">横終了</param>
		public void initYoko(int aSt, float aZ, float aS, float aE) {
			setSt(aSt);
			mRot = new Microsoft.DirectX.Vector3(0f,0f,1f);

			mSize    = aE - aS;
			mPos.X   = (aE + aS)/2f;
			mPos.Z   = aZ - mW / 2f;
		}

		/// <summary>
		/// 状態を入れ替える
		/// </summary>
		public void setTo() {
			// Only a resting wall reverses. Calls made during a slide or in stNot are ignored.
			if (getSt() == stDw) {
				setSt(stDwToUp);
			} else if (getSt() == stUp) {
				setSt(stUpToDw);
			}
		}

		/// <summary>
		/// 移動
		/// </summary>
		public void move() {
			switch (getSt()) {
				case stNot: // 処理なし
					moveStNot();
					break;
				case stDw: // 沈んでいる
					moveStDw();
					break;
				case stUp: // 出ている
					moveStUp();
					break;
				case stDwToUp: // 沈み中→出る
					moveStDwToUp();
					break;
				case stUpToDw: // 出中→沈む
					moveStUpToDw();
					break;
			}
		}

		/// <summary>
		/// 状態が｢処理なし｣の時の移動
		/// </summary>
		private void moveStNot() {
			switch (mStSub) {
				case 0:
					nextStSub();
					break;
				case 1:
					break;
			}
		}
		/// <summary>
		/// 状態が｢沈んでいる｣の時の移動
		/// </summary>
		private void moveStDw() {
			switch (mStSub) {
				case 0:
					mPos.Y = -mH;
					nextStSub();
					break;
				case 1:
					break;
			}
		}
		/// <summary>
		/// 状態が｢出ている｣の時の移動
		/// </summary>
		private void moveStUp() {
			switch (mStSub) {
				case 0:
					mPos.Y = 0f;
					nextStSub();
					break;
				case 1:
					break;
			}
		}
		/// <summary>
		/// 状態が｢沈み中→出る｣の時の移動
		/// </summary>
		private void moveStDwToUp() {

			switch (mStSub) {
				case 0:
					mCount = 0;
					mPos.Y = -mH;
					nextStSub();
					break;
				case 1:
					mCount++;
					// Height comes from MyMath.line, given counts 0 to mCntTo paired with heights
					// -mH to 0.
					mPos.Y = MyMath.line(0f,mCntTo,-mH,0f,mCount);
					// Once mCount passes mCntTo (the 31st step with the default 30), the stUp
					// handler runs in this same call and sets the height to exactly 0.
					if (mCount > mCntTo) {
						setSt(stUp);
						moveStUp();
					}
					break;
			}
		}
		/// <summary>
		/// 状態が｢出中→沈む｣の時の移動
		/// </summary>
		private void moveStUpToDw() {
			switch (mStSub) {
				case 0:
					mCount = 0;
					mPos.Y = 0f;
					nextStSub();
					break;
				case 1:
					mCount++;
					mPos.Y = MyMath.line(0f,mCntTo,0f,-mH,mCount);
					if (mCount > mCntTo) {
						// The stDw handler then pins the height at exactly -mH.
						setSt(stDw);
						moveStDw();
					}
					break;
			}
		}
	};
}
