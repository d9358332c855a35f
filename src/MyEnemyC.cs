/*
 * Holds a boss enemy's state machine and the code that draws it. MyEnemyC keeps position,
 * velocity, hit points and an AI mode. Its move method dispatches on the inherited state. Each
 * handler sets up while the sub-state is stStart, steps afterwards, and chains into the next state
 * by calling setSt and then that state's handler directly. MyEnemyCDraw loads one mesh per pose
 * and chooses the mesh and shadow matrix from the enemy's state. The sound list is indexed by the
 * se constants, so the states that play sounds need at least seDown + 1 entries in it.
 */
using System;
using System.Collections.Generic;
using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;

namespace ActGame
{
	class MyEnemyCDraw
	{
		private MyMesh mMeshIdo;
		private MyMesh mMeshDame;
		private MyMesh mMeshDown;
		private MyMesh mMeshAtk;
		private MyMesh mMeshPrs;
		private MyMesh mMeshTati;
		private MyMesh mMeshKage;
		private MyMesh mMeshHit;
		public bool	load(Device aD3dDev)
		{
			mMeshIdo = new MyMesh();
			mMeshDame = new MyMesh();
			mMeshDown = new MyMesh();
			mMeshAtk = new MyMesh();
			mMeshPrs = new MyMesh();
			mMeshTati = new MyMesh();
			mMeshKage = new MyMesh();
			mMeshHit = new MyMesh();
			mMeshIdo.load("Media/Model/Boss/Boss_ido_1.x" , aD3dDev);
			mMeshDame.load("Media/Model/Boss/Boss_dame.x" , aD3dDev);
			mMeshDown.load("Media/Model/Boss/Boss_down.x" , aD3dDev);
			mMeshAtk.load("Media/Model/Boss/Boss_atk.x" , aD3dDev);
			mMeshPrs.load("Media/Model/Boss/Boss_prs.x" , aD3dDev);
			mMeshTati.load("Media/Model/Boss/Boss_tati.x" , aD3dDev);
			mMeshKage.load("Media/Model/Base/kage.x" , aD3dDev);
			mMeshHit.load("Media/Model/Check/hit.x" , aD3dDev);

			return true;
		}
		/// <summary>
		/// Sets no transform itself, so the caller must set Transform.World before this call. Each
		/// state other than stNot maps to exactly one mesh.
		/// </summary>
		public void draw(Device aD3dDev , MyEnemyC aEnemyC)
		{
			if ( aEnemyC.getSt() != MyEnemyC.stNot )
			{
				if ( aEnemyC.getSt() == MyEnemyC.stDown )
					mMeshDown.draw(aD3dDev);
				if ( aEnemyC.getSt() == MyEnemyC.stPrsU )
					mMeshTati.draw(aD3dDev);
				if ( aEnemyC.getSt() == MyEnemyC.stPrsS )
					mMeshTati.draw(aD3dDev);
				if ( aEnemyC.getSt() == MyEnemyC.stPrsD )
					mMeshTati.draw(aD3dDev);
				if ( aEnemyC.getSt() == MyEnemyC.stPrsP )
					mMeshPrs.draw(aD3dDev);
				if ( aEnemyC.getSt() == MyEnemyC.stBom )
					mMeshDame.draw(aD3dDev);
				if ( aEnemyC.getSt() == MyEnemyC.stOki )
					mMeshDame.draw(aD3dDev);
				if ( aEnemyC.getSt() == MyEnemyC.stTati )
					mMeshTati.draw(aD3dDev);
				if ( aEnemyC.getSt() == MyEnemyC.stAtk )
					mMeshAtk.draw(aD3dDev);
				if ( aEnemyC.getSt() == MyEnemyC.stDame )
					mMeshDame.draw(aD3dDev);
				if ( aEnemyC.getSt() == MyEnemyC.stIdo )
					mMeshIdo.draw(aD3dDev);
				if ( aEnemyC.getSt() == MyEnemyC.stAtWk )
					mMeshIdo.draw(aD3dDev);
			}
		}
		/// <summary>
		/// The shadow is skipped in stNot, stPrsP and stDown. In stAtk it is the stretched shadow
		/// from getMatKageAtk, and in every other state the round one from getMatKage. Unlike draw,
		/// this method sets Transform.World itself.
		/// </summary>
		public void drawKage(Device aD3dDev , MyEnemyC aEnemyC)
		{
			if( aEnemyC.getSt() != MyEnemyC.stNot &&
			    aEnemyC.getSt() != MyEnemyC.stPrsP &&
			    aEnemyC.getSt() != MyEnemyC.stDown   )
			{
				if ( aEnemyC.getSt() == MyEnemyC.stAtk )
				{
					aD3dDev.Transform.World = aEnemyC.getMatKageAtk();
					mMeshKage.draw(aD3dDev);
				}else
				{
					aD3dDev.Transform.World = aEnemyC.getMatKage();
					mMeshKage.draw(aD3dDev);
				}
			}
		}
	}
	class MyEnemyC : MySt
	{
		public const int stNot	 = MySt.stNull;
		public const int stIdo	 = stNull 		+ 1;
		public const int stAtk	 = stIdo		+ 1;
		public const int stDame	 = stAtk 		+ 1;
		public const int stDown	 = stDame		+ 1;
		public const int stPrsU	 = stDown		+ 1;
		public const int stPrsS	 = stPrsU		+ 1;
		public const int stPrsD  = stPrsS		+ 1;
		public const int stPrsP  = stPrsD		+ 1;
		public const int stBom	 = stPrsP		+ 1;
		public const int stOki	 = stBom		+ 1;
		public const int stTati	 = stOki		+ 1;
		public const int stAtWk	 = stTati		+ 1;
		
		/// <summary>
		/// Indices into the List&lt;MySound&gt; passed to move, so the list's order must match
		/// them.
		/// </summary>
		public const int seAtk	 = 0;
		public const int seBom	 = seAtk 		+ 1;
		public const int seOki	 = seBom		+ 1;
		public const int sePrs	 = seOki		+ 1;
		public const int sePrsido= sePrs		+ 1;
		public const int seDown	 = sePrsido		+ 1;
		
		/// <summary>
		/// AI modes, read through getStAi. Only moveStDame switches to stAiAng, and only init
		/// switches back.
		/// </summary>
		public const int stAiNor = 0;
		public const int stAiAng = stAiNor 		+ 1;
		
		private int mCount;
		private Vector3 mPos;
		private Vector3 mRot;
		private Vector3 mVel;
		
		private Vector3 mRotDame;
		
		/// <summary>
		/// Target of the stPrsU rise. Its Y is overwritten with 30 on entry, so only the X and Z
		/// given to setPosTarPrsU take effect.
		/// </summary>
		private Vector3 mPosTarPrsU;
		private Vector3 mPosOriPrsU;
		
		private int mHp;
		
		private int mStAi;
		
		public int getStAi(){return mStAi;}
		
		private float mSize = 1.5f;
		private float mGIdo      = -0.01f;
		private float mVelYIdo   =  0.2f;
		private float mVelXZIdo  =  0.5f;
		private float mVelXZAtk  =  2.0f;
		private int   mCntAtk    =   60;
		
		private float mVelYDame  =  2.0f;
		private float mVelXZDame =  1.0f;
		private float mGDame     = -0.05f;
		private int   mCntDown   =   60;
		
		private float mVelYOki  =  1.0f;
		private float mVelXZOki =  0.5f;
		private float mGOki     = -0.05f;
		
		private int  mCntPrsU  = 30 ;
		private int  mCntPrsS  = 30 ;
		private float mGPrsD   = -1.0f;
		private int mCntPrsP   = 60 ;
		
		private float mKageSize = 13.0f;
		
		private float mHitR = 12.0f;
		private float mHitRIdo  = 300.0f;
		private float mHitRAtk  =  80.0f;
		
		/// <summary>
		/// With mHpMax 8 and mHpAng 3, the sixth hit (from 3 down to 2) switches to stAiAng, and
		/// the eighth hit brings the hit points to 0.
		/// </summary>
		private int mHpMax = 8;
		private int mHpAng = 3;
		
		public void setPosTarPrsU(Vector3 aPosTarPrsU)
		{
			mPosTarPrsU = aPosTarPrsU;
		}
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
			// Raises the centre by the radius so the sphere's bottom rests at mPos.Y. For example,
			// a boss at Y 0 has its hit centre at Y 12.
			Vector3 vHitPos = mPos;
			vHitPos.Y += mHitR;
			return vHitPos;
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
			Vector3 wVec = Vector3.Normalize(mRot);
			Vector3 wVecY = new Vector3(0.0f , 1.0f , 0.0f);
			Vector3 wVecX = Vector3.Cross(wVecY , wVec);wVecX= Vector3.Normalize(wVecX);
			mat.M11 = wVecX.X; mat.M12 = wVecX.Y; mat.M13 = wVecX.Z; mat.M14 = 0.0f;
			mat.M21 = wVecY.X; mat.M22 = wVecY.Y; mat.M23 = wVecY.Z; mat.M24 = 0.0f;
			mat.M31 = wVec.X ; mat.M32 = wVec.Y ; mat.M33 = wVec.Z ; mat.M34 = 0.0f;
			mat.M41 = mPos.X;  mat.M42 = mPos.Y;  mat.M43 = mPos.Z;  mat.M44 = 1.0f;
			wMat.Multiply(mat);
			return wMat;
		}
		public Matrix getMatKage()
		{
			Matrix mat = Matrix.Scaling(mKageSize , 1 ,mKageSize);
			mat.M41 = mPos.X;  mat.M42 = 0.05f;  mat.M43 = mPos.Z;  mat.M44 = 1.0f;
			return mat;
		}
		public Matrix getMatKageAtk()
		{
			Matrix mat = new Matrix();
			
			// Stretches the shadow to 13 by 22 and shifts it 8 units back along local Z before
			// turning it to face mRot, so it trails behind the facing direction.
			Matrix wMat = Matrix.Scaling(13.0f ,1.0f ,22.0f);
			Matrix offMat = Matrix.Translation(0,0,-8.0f);
			wMat.Multiply(offMat);

			Vector3 wVec = Vector3.Normalize(mRot);
			Vector3 wVecY = new Vector3(0.0f , 1.0f , 0.0f);
			Vector3 wVecX = Vector3.Cross(wVecY , wVec);wVecX= Vector3.Normalize(wVecX);
			mat.M11 = wVecX.X; mat.M12 = wVecX.Y; mat.M13 = wVecX.Z; mat.M14 = 0.0f;
			mat.M21 = wVecY.X; mat.M22 = wVecY.Y; mat.M23 = wVecY.Z; mat.M24 = 0.0f;
			mat.M31 = wVec.X ; mat.M32 = wVec.Y ; mat.M33 = wVec.Z ; mat.M34 = 0.0f;
			mat.M41 = mPos.X;  mat.M42 = 0.05f;  mat.M43 = mPos.Z;  mat.M44 = 1.0f;
			wMat.Multiply(mat);
			return wMat;
		}
		
		public void init()
		{
			// Starts standing in stTati with full hit points and the normal AI mode, at the origin
			// and facing +X.
			setSt(stTati);
			mPos.X = 0.0f;
			mPos.Y = 0.0f;
			mPos.Z = 0.0f;
			mRot.X = 1.0f;
			mRot.Y = 0.0f;
			mRot.Z = 0.0f;
			mHp = mHpMax;
			mStAi = stAiNor;
		}
		public void move(List<MySound> aSnd)
		{
			switch( getSt() )
			{
				case stNot  :	moveStNot(); 				break;
				case stIdo  :	moveStIdo(aSnd);			break;
				case stAtk  :	moveStAtk(aSnd);			break;
				case stDame :	moveStDame(aSnd);			break;
				case stDown :	moveStDown(aSnd);			break;
				case stPrsU :	moveStPrsU(aSnd);			break;
				case stPrsS :	moveStPrsS(aSnd);			break;
				case stPrsD :	moveStPrsD(aSnd);			break;
				case stPrsP :	moveStPrsP(aSnd);			break;
				case stBom  :	moveStBom(aSnd);			break;
				case stOki  :	moveStOki(aSnd);			break;
				case stTati :	moveStTati();				break;
			}
		}
		public void moveStNot()
		{
			if ( mStSub == stStart )	nextStSub();
			if ( mStSub == 1       )	{}
		}
		public void moveStIdo( List<MySound> aSnd)
		{
			if ( mStSub == stStart )
			{
				mVel.Y = mVelYIdo;
				nextStSub();
			}
			else if ( mStSub == 1        )
			{
				// Horizontal velocity is recomputed from mRot every frame, so setRot steers the
				// boss in mid-hop.
				mVel.X = mVelXZIdo*mRot.X;	mVel.Z = mVelXZIdo*mRot.Z;
				mVel.Y += mGIdo;
				mPos += mVel;
				// Bounce: below ground, both height and vertical speed are mirrored. For example,
				// Y 0.1 with velocity -0.3 becomes -0.2, then 0.2 with velocity +0.3. From
				// mVelYIdo 0.2 and mGIdo -0.01, the first hop peaks after about 20 frames.
				if( mPos.Y < 0.0f)
				{
					mVel.Y = - mVel.Y;
					mPos.Y = - mPos.Y;
				}
			}
		}
		public void moveStAtk( List<MySound> aSnd)
		{
			if ( mStSub == stStart )
			{
				mCount = 0;
				// The charge is flat: height and vertical speed are zeroed, so only X and Z
				// change.
				mPos.Y = 0.0f;
				mVel.Y = 0.0f;
				mVel.X = mVelXZAtk*mRot.X;	mVel.Z = mVelXZAtk*mRot.Z;
				nextStSub();
			}
			else if ( mStSub == 1       )
			{
				mPos += mVel;
				mCount++;
				// Exits on the 61st step, so with a unit-length mRot the charge covers 61 * 2 =
				// 122 units.
				if( mCount > mCntAtk)
				{
					setSt(stTati);
					moveStTati();
				}
			}
		}
		public void moveStDame( List<MySound> aSnd)
		{
			if ( mStSub == stStart )
			{
				mVel.Y = mVelYDame;
				mVel.X = mVelXZDame*mRotDame.X;	mVel.Z = mVelXZDame*mRotDame.Z;
				// One hit point is lost per entry into stDame, in its start branch.
				mHp--;
				if ( mHp < mHpAng)	mStAi = stAiAng;
				nextStSub();
			}
			else if ( mStSub == 1 )
			{
				mVel.Y += mGDame;
				mPos += mVel;
				// Landing decides the outcome: at 0 or fewer hit points the boss goes to stNot,
				// otherwise to stDown with the seDown sound. From mVelYDame 2 and mGDame -0.05,
				// the flight lasts about 80 frames.
				if ( mPos.Y < 0.0f )	
				{
					mPos.Y = 0.0f;
					if ( mHp <= 0 )
					{
						setSt(stNot);
						moveStNot();
					}else
					{
						setSt(stDown);
						moveStDown(aSnd);
						aSnd[ seDown ].play();
					}
				}
			}
		}
		public void moveStDown( List<MySound> aSnd)
		{
			if ( mStSub == stStart )
			{
				mCount = 0;
				nextStSub();
			}
			else if ( mStSub == 1 )
			{
				mCount++;
				// Stays down for mCntDown (60) steps, exits on the 61st, then gets up through
				// stOki.
				if ( mCount > mCntDown  )
				{
					setSt(stOki);
					moveStOki(aSnd);
				}
			}
		}
		public void moveStPrsU( List<MySound> aSnd )
		{
			if ( mStSub == stStart )
			{
				mCount = 0;
				mPosOriPrsU = mPos;
				mPosTarPrsU.Y = 30.0f;
				
				nextStSub();
			}
			else if ( mStSub == 1 )
			{
				mCount++;
				// Counts 1 to 30 move the boss; count 31 hands over to stPrsS without moving.
				if ( mCount > mCntPrsU )
				{
					setSt(MyEnemyC.stPrsS);
					moveStPrsS(aSnd);
				}else
				{
					// Each axis is given the 0..mCntPrsU frame range, its start and target
					// coordinates, and the current count.
					mPos.X = MyMath.line(0 , mCntPrsU , mPosOriPrsU.X , mPosTarPrsU.X ,mCount);
					mPos.Y = MyMath.line(0 , mCntPrsU , mPosOriPrsU.Y , mPosTarPrsU.Y ,mCount);
					mPos.Z = MyMath.line(0 , mCntPrsU , mPosOriPrsU.Z , mPosTarPrsU.Z ,mCount);
				}
			}
		}
		/// <summary>
		/// Only waits: the boss holds its reached position for mCntPrsS steps.
		/// </summary>
		public void moveStPrsS( List<MySound> aSnd)
		{
			if ( mStSub == stStart )
			{
				mCount = 0;
				nextStSub();
			}
			else if ( mStSub == 1 )
			{
				mCount++;
				if( mCount > mCntPrsS )
				{
					setSt(MyEnemyC.stPrsD);
					moveStPrsD(aSnd);
				}
			}
		}
		public void moveStPrsD( List<MySound> aSnd)
		{
			if ( mStSub == stStart )
			{
				// mVel.Y is not cleared on entry, so the drop starts from whatever vertical speed
				// the previous state left.
				nextStSub();
			}
			else if ( mStSub == 1 )
			{
				// Only Y moves. Starting at rest from 30, the height after n steps is 30 -
				// n(n+1)/2, so the boss lands on the 8th step (30 - 36 < 0).
				mVel.Y += mGPrsD;
				mPos.Y += mVel.Y;
				if ( mPos.Y < 0.0f)
				{
					mPos.Y = 0.0f;
					mVel.Y = 0.0f;
					setSt(MyEnemyC.stPrsP);
					moveStPrsP(aSnd);
					aSnd[sePrs].play();
				}
			}
		}
		public void moveStPrsP( List<MySound> aSnd)
		{
			if ( mStSub == stStart )
			{
				mCount = 0;
				nextStSub();
			}
			else if ( mStSub == 1 )
			{
				mCount++;
				// Holds for mCntPrsP (60) steps, then gets up through stOki, as after stDown.
				if ( mCount > mCntPrsP )
				{
					setSt(MyEnemyC.stOki);
					moveStOki(aSnd);
				}
			}
		}
		public void moveStBom( List<MySound> aSnd)
		{
			if ( mStSub == stStart )
			{
				nextStSub();
			}
			if ( mStSub == 1 )
			{
			
			}
		}
		public void moveStOki( List<MySound> aSnd)
		{
			if ( mStSub == stStart )
			{
				// The get-up is a small hop along mRot. Vertical speed 1.0 under -0.05 gravity
				// lands after about 40 frames, when all velocity is cleared and the boss returns
				// to stTati.
				mVel.Y = mVelYOki;
				mVel.X = mVelXZOki*mRot.X;
				mVel.Z = mVelXZOki*mRot.Z;
				aSnd[seOki].play();
				nextStSub();
			}
			else if ( mStSub == 1 )
			{
				mVel.Y += mGOki;
				mPos += mVel;
				if (mPos.Y < 0.0f)
				{
					mPos.Y = 0.0f;
					mVel.Y = 0.0f;
					mVel.X = 0.0f;
					mVel.Z = 0.0f;
					setSt(stTati);
					moveStTati();
				}
			}
		}
		public void moveStTati()
		{
			if ( mStSub == stStart )
			{
				nextStSub();
			}
			if ( mStSub == 1 )
			{
			
			}
		}
		/// <summary>
		/// Same bounce as stIdo, but the horizontal velocity is left as it is instead of being
		/// recomputed from mRot.
		/// </summary>
		public void moveEnd(  )
		{
			if ( mStSub == stStart )
			{
				mVel.Y = mVelYIdo;
				nextStSub();
			}
			else if ( mStSub == 1        )
			{
				mVel.Y += mGIdo;
				mPos += mVel;
				if( mPos.Y < 0.0f)
				{
					mVel.Y = - mVel.Y;
					mPos.Y = - mPos.Y;
				}
			}
		}
	}
}
