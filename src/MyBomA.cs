/*
 * Builds an explosion from thirty small pieces. On its first update the explosion creates the
 * pieces, then it moves each one every frame and goes idle once all of them have finished. A piece
 * flies out from the origin on a random velocity, holds still for a while, then idles. Both
 * classes are stepped by one move() call per frame: sub-step 0 does setup and sub-step 1 does the
 * per-frame work.
 */
using System.Collections.Generic;

namespace ActGame {
	// 爆発（小）クラス
	class MyBomAMini : MySt {
		public const int stNot = 0; // 処理なし
		public const int stBom = 1; // 爆発
		public const int stStp = 2; // 停止

		Microsoft.DirectX.Vector3 mPos; // 位置

		Microsoft.DirectX.Vector3 mVel; // 速度
		int    mCount; // カウント
		System.Random mRand; // 乱数

		/// <summary>
		/// ワールド変換行列を取得
		/// </summary>
		/// <returns>ワールド変換行列</returns>
		public Microsoft.DirectX.Matrix getMat() {
			// Uniform scale by mSize, with the position written into the fourth row, as DirectX's
			// row-vector matrices expect.
			Microsoft.DirectX.Matrix s = Microsoft.DirectX.Matrix.Scaling(mSize, mSize, mSize);
			s.M41 = mPos.X;
			s.M42 = mPos.Y;
			s.M43 = mPos.Z;
			s.M44 = 1f;
			return s;
		}

		/// <summary>
		/// 初期化
		/// </summary>
		/// <param name="aRand">乱数</param>
		public void init(System.Random aRand) {
			// The generator belongs to the parent explosion and is shared by every piece, so all
			// pieces draw from one sequence.
			mRand = aRand;
			setSt(MyBomAMini.stBom);
		}

		/// <summary>
		/// 移動
		/// </summary>
		public void move() {
			switch (getSt()) {
				case stNot: // 処理なし
					moveStNot();
					break;
				case stBom: // 爆発
					moveStBom();
					break;
				case stStp: // 停止
					moveStStp();
					break;
			}
		}

		/// <summary>
		/// 状態が｢処理なし｣の時の移動
		/// </summary>
		public void moveStNot() {
			switch (mStSub) {
				case 0:
					nextStSub();
					break;
				case 1:
					break;
			}
		}
		/// <summary>
		/// 状態が｢爆発｣の時の移動
		/// </summary>
		public void moveStBom() {
			switch (mStSub) {
				case 0:
					mCount = 0;
					mPos = new Microsoft.DirectX.Vector3(0f,0f,0f);
					// Each component is uniform in [-mVBom, mVBom). With mVBom 1 and a draw of
					// 0.75, 2*1*0.75-1 gives 0.5.
					float hv = 2f * mVBom * (float) mRand.NextDouble() - mVBom;
					float vv = 2f * mVBom * (float)mRand.NextDouble() - mVBom;
					float zv = 2f * mVBom * (float)mRand.NextDouble() - mVBom;
					mVel = new Microsoft.DirectX.Vector3(hv,vv,zv);
					nextStSub();
					break;
				case 1:
					mPos += mVel;
					mCount++;
					// With mCntBom 30 the test first passes at mCount 31, so the piece moves 31
					// times. The stop handler is called right away so that its setup runs in this
					// same call.
					if (mCount > mCntBom) {
						setSt(MyBomAMini.stStp);
						moveStStp();
					}
					break;
			}
		}
		/// <summary>
		/// 状態が｢停止｣の時の移動
		/// </summary>
		public void moveStStp() {
			switch (mStSub) {
				case 0:
					mCount = 0;
					nextStSub();
					break;
				case 1:
					mCount++;
					if (mCount > mCntStp) {
						setSt(MyBomAMini.stNot);
						moveStNot();
					}
					break;
			}
		}

		float mVBom = 1f; // 爆速度
		int mCntBom = 30; // 爆発時間
		int mCntStp = 10; // 停止時間
		float mSize = 1f; // 大きさ
	};
	// 爆発クラス
	class MyBomA : MySt {
		public const int stNot = 0; // 処理なし
		public const int stVis = 1; // 表示中

		const int mMiniNum = 30; // 大きさの数

		float mSize = 3f; // 大きさ

		Microsoft.DirectX.Vector3 mPos; // 位置

		public List<MyBomAMini> mMiniList = new List<MyBomAMini>();
		private System.Random mRand = new System.Random();

		/// <summary>
		/// 位置を設定
		/// </summary>
		/// <param name="aPos">位置</param>
		public void setPos(Microsoft.DirectX.Vector3 aPos) {
			mPos = aPos;
		}

		/// <summary>
		/// ワールド変換行列を取得
		/// </summary>
		/// <returns>ワールド変換行列</returns>
		public Microsoft.DirectX.Matrix getMat() {
			Microsoft.DirectX.Matrix s = Microsoft.DirectX.Matrix.Scaling(mSize, mSize, mSize);
			s.M41 = mPos.X;
			s.M42 = mPos.Y;
			s.M43 = mPos.Z;
			s.M44 = 1f;
			return s;
		}

		/// <summary>
		/// 初期化
		/// </summary>
		public void init() {
			setSt(MyBomA.stVis);
			mMiniList.Clear();
		}

		/// <summary>
		/// 移動
		/// </summary>
		public void move() {
			switch (getSt()) {
				case stNot: // 処理なし
					moveStNot();
					break;
				case stVis: // 表示中
					moveStVis();
					break;
			}
		}

		/// <summary>
		/// 状態が｢処理なし｣の時の移動
		/// </summary>
		private void moveStNot() {
			switch (mStSub) {
				case 0:
					mMiniList.Clear();
					nextStSub();
					break;
				case 1:
					break;
			}
		}
		/// <summary>
		/// 状態が｢表示中｣の時の移動
		/// </summary>
		private void moveStVis() {
			switch (mStSub) {
				case 0:
					// init empties the list and the pieces are made only here, so the list holds
					// exactly mMiniNum pieces, which the indexed loops below rely on.
					for (int i=0; i<mMiniNum; i++) {
						MyBomAMini m = new MyBomAMini();
						m.init(mRand);
						mMiniList.Add(m);
					}

					nextStSub();
					break;
				case 1:
					for (int i=0; i<mMiniNum; i++) {
						mMiniList[i].move();
					}

					bool live = false;
					// The explosion stays visible while any piece is not idle. When none is,
					// moveStNot clears the list in the same call.
					for (int i=0; i<mMiniNum; i++) {
						if (mMiniList[i].getSt () != MyBomAMini.stNot) {
							live = true;
							break;
						}
					}
					if (!live) {
						setSt(MyBomA.stNot);
						moveStNot();
					}
					break;
			}
		}
	};
}
