using System;

using System.Collections.Generic;

namespace ActGame {
	// マップブロッククラス
	class MyMapBlk {
		float mXs, mXe, mZs, mZe, mYs, mYe; // 四隅座標(X軸開始終了,Z軸開始終了,Y軸開始終了)
		int mType = 1; // 種類

		// 座標を設定
		public void setRect(float aXs, float aXe, float aZs, float aZe, float aYs=0f, float aYe=-50f) {
			mXs = aXs;
			mXe = aXe;
			mZs = aZs;
			mZe = aZe;
			mYs = aYs;
			mYe = aYe;
		}

		// 種類を取得
		public int getType() {
			return mType;
		}

		// 種類を設定
		public void setType(int aType) {
			mType = aType;
		}

		// X軸開始取得
		public float getXs() {
			return mXs;
		}

		// X軸終了取得
		public float getXe() {
			return mXe;
		}

		// Z軸開始取得
		public float getZs() {
			return mZs;
		}

		// Z軸終了取得
		public float getZe() {
			return mZe;
		}

		// ワールド変換行列取得
		public Microsoft.DirectX.Matrix getMat() {
			Microsoft.DirectX.Matrix s;
			// Abs keeps the scale positive when start and end are given in reverse order, e.g.
			// Xs=100, Xe=0 still gives w=100.
			float w = Math.Abs(mXe - mXs);
			float h = Math.Abs(mZe - mZs);
			float d = Math.Abs(mYe - mYs);
			// Y scale comes from the Y range and Z scale from the Z range; with the default Y
			// range of 0 to -50, d is 50.
			s = Microsoft.DirectX.Matrix.Scaling(w, d, h);
			s.M41 = ((mXe+mXs)/2);
			// X and Z are centred (Xs=0, Xe=100 gives 50), but Y is placed at the start value, not
			// the midpoint.
			s.M42 = mYs;
			s.M43 = ((mZe+mZs)/2);
			s.M44 = 1;

			return s;
		}
	};

	// マップクラス
	class MyMap {
		public List<MyMapBlk> mHitList =  new List<MyMapBlk>(); // 当り判定リスト
		public List<MyMapBlk> mBlkList =  new List<MyMapBlk>(); // 描画ブロックリスト
		public List<MyMapBlk> mEveList =  new List<MyMapBlk>(); // イベントブロックリスト

		/// <summary>
		/// 描画ブロック追加
		/// </summary>
		/// <param name="aXs">矩形左</param>
		/// <param name="aXe">矩形右</param>
		/// <param name="aZs">矩形上</param>
		/// <param name="aZe">矩形下</param>
		/// <param name="aType">種類</param>
		public void setBlk(float aXs, float aXe, float aZs, float aZe, int aType) {
			MyMapBlk m = new MyMapBlk();
			// Blocks added here always use the default Y range of 0 to -50.
			m.setRect(aXs,aXe,aZs,aZe); m.setType(aType);
			mBlkList.Add(m);
		}

		/// <summary>
		/// 当り判定ブロック追加
		/// </summary>
		/// <param name="aXs">矩形左</param>
		/// <param name="aXe">矩形右</param>
		/// <param name="aZs">矩形上</param>
		/// <param name="aZe">矩形下</param>
		public void setHit(float aXs, float aXe, float aZs, float aZe) {
			MyMapBlk m = new MyMapBlk();
			// Hit and event blocks keep the default type of 1.
			m.setRect(aXs,aXe,aZs,aZe);
			mHitList.Add(m);
		}

		/// <summary>
		/// イベントブロック追加
		/// </summary>
		/// <param name="aXs">矩形左</param>
		/// <param name="aXe">矩形右</param>
		/// <param name="aZs">矩形上</param>
		/// <param name="aZe">矩形下</param>
		public void setEve(float aXs, float aXe, float aZs, float aZe) {
			MyMapBlk m = new MyMapBlk();
			m.setRect(aXs,aXe,aZs,aZe);
			mEveList.Add(m);
		}

		/// <summary>
		/// 当り判定ブロッククリア
		/// </summary>
		public void clrHit() {
			mHitList.Clear();
		}

		/// <summary>
		/// イベントブロッククリア
		/// </summary>
		public void clrEve() {
			mEveList.Clear();
		}
	}
}
