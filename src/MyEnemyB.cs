/*
 * Runs one enemy as a state machine and builds the matrices for drawing it, its ground shadow and
 * its hit sphere. Each call to move dispatches on the state inherited from MySt. Each handler does
 * its setup while the sub-state is stStart, then advances the sub-state and steps on later calls.
 * mPos, mVel and mCount are shared by all handlers, so any value a handler does not set carries
 * over from the previous state.
 */
using System;
using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;

namespace ActGame
{
	class MyEnemyB : MySt
	{
		public const int stNot		= MySt.stNull;
		public const int stStp		= stNull + 1;
		public const int stIdo		= stStp + 1;
		public const int stAtk		= stIdo + 1;
		public const int stDame		= stAtk + 1;
		public const int stAtWk		= stDame + 1;
		
		private float mSize = 1.5f;
		
		/// <summary>
		/// Frame counter. In stStp and stIdo it cycles through 0 to 9, which is ten values, and in
		/// stDame it times the exit.
		/// </summary>
		private int mCount;

		private float mG = -0.1f;
		
		private float mVelIdo = 0.5f;
		private float mPosIdo = 30.0f;
		
		private float mVelYAtk = -0.06f;
		private float mPosYAtk = 5.0f;
		private float mVelXZAtk = 1.0f;
		
		private float mVelYDame = 2.0f;
		private float mVelXZDame = 1.0f;
		private int mCntDame = 20;
		
		private float mKageSize = 13.0f;
		
		private float mHitR = 10.0f;
		private float mHitRIdo = 90.0f;
		private float mHitRAtk = 50.0f;
		
		private Vector3 mPos;
		private Vector3 mRot;
		private Vector3 mVel;
		
		private Vector3 mRotDame;
		
		public void setPos( Vector3 aPos)
		{
			mPos = aPos;
		}
		public Vector3 getPos()
		{
			return mPos;
		}
		public void setRot(Vector3 aRot )
		{
			mRot = aRot;
		}
		public Vector3 getRot()
		{
			return mRot;
		}
		public void setRotDame(Vector3 aRotDame )
		{
			mRotDame = aRotDame;
		}
		public float getHitR()
		{
			return mHitR;
		}
		public float getHitRIdo()
		{
			return mHitRIdo;
		}
		public float getHitRAtk()
		{
			return mHitRAtk;
		}
		public Vector3 getHitPos()
		{
			return mPos;
		}
		public int getCount()
		{
			return mCount;
		}
		public Matrix getMatHit()
		{
			Matrix hMat = Matrix.Scaling(mHitR , mHitR , mHitR);
			Vector3 hPos = getHitPos();
			hMat.M41 = hPos.X;
			hMat.M42 = hPos.Y;
			hMat.M43 = hPos.Z;
			hMat.M44 = 1.0f;
			return hMat;
		}
		public Matrix getMat()
		{
			Matrix mat = new Matrix();
			Matrix wMat = Matrix.Scaling( mSize , mSize , mSize );
			// Builds a basis facing mRot: X is world up crossed with the facing, Y stays world up,
			// and Z is the facing. mRot needs a nonzero horizontal part for X to be defined.
			Vector3 wVec = Vector3.Normalize(mRot);
			Vector3 wVecY = new Vector3(0.0f , 1.0f , 0.0f);
			Vector3 wVecX = Vector3.Cross(wVecY , wVec);wVecX= Vector3.Normalize(wVecX);
			mat.M11 = wVecX.X; mat.M12 = wVecX.Y; mat.M13 = wVecX.Z; mat.M14 = 0.0f;
			mat.M21 = wVecY.X; mat.M22 = wVecY.Y; mat.M23 = wVecY.Z; mat.M24 = 0.0f;
			mat.M31 = wVec.X ; mat.M32 = wVec.Y ; mat.M33 = wVec.Z ; mat.M34 = 0.0f;
			mat.M41 = mPos.X;  mat.M42 = mPos.Y;  mat.M43 = mPos.Z;  mat.M44 = 1.0f;
			// Scale is applied before rotation and translation, so mSize does not scale the
			// position.
			wMat.Multiply(mat);
			return wMat;
		}
		public Matrix getMatKage()
		{
			Matrix mat = Matrix.Scaling(mKageSize , 1 ,mKageSize);
			// Y is pinned just above the ground and mPos.Y is ignored, so the shadow stays on the
			// floor while the enemy is airborne. The shadow is not rotated.
			mat.M41 = mPos.X;  mat.M42 = 0.05f;  mat.M43 = mPos.Z;  mat.M44 = 1.0f;
			return mat;
		}
		
		public void init()
		{
			setSt(stStp);
			mPos.X = 0.0f;
			mPos.Y = 0.0f;
			mPos.Z = 0.0f;
			mRot.X = 1.0f;
			mRot.Y = 0.0f;
			mRot.Z = 0.0f;
		}
		public void move()
		{
			switch( getSt() )
			{
				case stNot  :	moveStNot(); 				break;
				case stStp  :	moveStStp();				break;
				case stIdo  :	moveStIdo();				break;
				case stAtk  :	moveStAtk();				break;
				case stDame :	moveStDame();				break;
			}
		}
		public void moveStNot(  )
		{
			if ( mStSub == stStart )	nextStSub();
			if ( mStSub == 1       )	{}
		}
		public void moveStStp(  )
		{
			if ( mStSub == stStart )
			{
				mCount = 0;
				mPos.Y = mPosIdo;
				nextStSub();
			}
			else if ( mStSub == 1 )
			{
				mCount++;
				if ( mCount > 9)
					mCount = 0;
			}
		}
		public void moveStIdo(  )
		{
			if ( mStSub == stStart )
			{
				mCount = 0;
				mPos.Y = mPosIdo;
				// Velocity is set only once, on entry, so changing mRot later in stIdo does not
				// steer the enemy. mVel.Y is left untouched here.
				mVel.X = mVelIdo*mRot.X;	mVel.Z = mVelIdo*mRot.Z;
				nextStSub();
			}
			else if ( mStSub == 1        )
			{
				mPos += mVel;
				mCount ++;
				if( mCount > 9)	mCount = 0;
			}
		}
		public void moveStAtk(  )
		{
			if ( mStSub == stStart )
			{
				// Only X and Z are set. mVel.Y keeps its value from the previous state, then falls
				// by 0.06 per frame until the height clamps at mPosYAtk (5).
				mVel.X = mVelXZAtk*mRot.X;	mVel.Z = mVelXZAtk*mRot.Z;
				nextStSub();
			}
			else if ( mStSub == 1       )
			{
				mVel.Y += mVelYAtk;
				mPos += mVel;
				if ( mPos.Y < mPosYAtk )
				{
					mPos.Y = mPosYAtk;
					mVel.Y = 0.0f;
				}
			}
		}
		public void moveStDame(  )
		{
			if ( mStSub == stStart )
			{
				mCount = 0;
				mVel.Y = mVelYDame;
				mVel.X = mVelXZDame*mRotDame.X;	mVel.Z = mVelXZDame*mRotDame.Z;
				nextStSub();
			}
			else if ( mStSub == 1       )
			{
				mCount++;
				mVel.Y += mG;
				mPos += mVel;
				// Exits on the 21st step. Starting from mVelYDame 2 with mG -0.1, the enemy has
				// risen 42 - 0.1*231 = 18.9 units by then.
				if ( mCount > mCntDame )
				{
					setSt(stNot);
					// Calling the new state's handler at once lets its start branch run in this
					// same frame.
					moveStNot();
				}
			}
		}
		public void moveEnd(  )
		{
			if ( mStSub == stStart )
			{
				mCount = 0;
				nextStSub();
			}
			else if ( mStSub == 1        )
			{
				mCount ++;
				if( mCount > 9 )	mCount=0;
			}
		}
	}
}
