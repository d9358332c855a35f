/*
 * Simulates the player as a MySt state machine that move drives once per frame. While standing,
 * walking or jumping, move first turns the arrow keys into facing and horizontal velocity and may
 * start a jump. It then sends control to the current state's handler, which runs a setup branch at
 * stStart and a per-frame branch afterwards. Every hop or fall follows one rule: add mG to
 * velocity.Y, add velocity to position, and land when Y drops below zero. Damage lowers mHp, and
 * the player leaves play through stNot once it reaches zero.
 */
using System;
using System.Collections.Generic;
using Microsoft.DirectX;

namespace ActGame {
  class MyPlayer : MySt {
    public const int stNot = 0;
    public const int stTati = 1;
    public const int stJump = 2;
    public const int stIdo = 3;
    public const int stShot = 4;
    public const int stDame = 5;
    public const int stDown = 6;
    public const int stOki = 7;
    public const int stKuri = 8;
    public const int stAtWk = 9;

    /// <summary>
    /// These values index the aSnd list passed to move, so the list's order must match them.
    /// </summary>
    public const int seBom = 0;
    public const int seDame = 1;
    public const int seDown = 2;
    public const int seJump = 3;
    public const int seOki = 4;
    public const int seShot = 5;

    int mCount;
    Vector3 mPos;
    Vector3 mRot;
    Vector3 mVel;
    Vector3 mRotDame;

    float mG = -0.1f;
    float mVelIdo = 1.0f;
    float mVelJump = 2.0f;
    float mVelYDame = 2.0f;
    float mVelXZDame = 1.0f;
    int mCntDown = 20;
    float mVelYOki = 1.0f;
    float mVelXZOki = 0.5f;
    float mVelYShot = 1.0f;
    float mVelXZShot = 1.0f;
    float mKageSize = 3.0f;
    /// <summary>
    /// mHitR is both the hit radius and the height of the hit centre above mPos.
    /// </summary>
    float mHitR = 3.0f;
    int mHp;
    int mHpMax = 3;

    public void setPos(Vector3 aPos) {
      mPos = aPos;
    }
    public Vector3 getPos() {
      return mPos;
    }
    public void setRot(Vector3 aRot) {
      mRot = aRot;
    }
    public Vector3 getRot() {
      return mRot;
    }
    public void setRotDame(Vector3 aRotDame) {
      mRotDame = aRotDame;
    }
    public float getHitR() {
      return mHitR;
    }
    public int getCount() {
      return mCount;
    }
    public Vector3 getHitPos() {
      Vector3 hitPos = mPos;
      hitPos.Y += mHitR;
      return hitPos;
    }

    public Matrix getMatHit() {
      Matrix matHit = Matrix.Scaling(mHitR, mHitR, mHitR);
      Vector3 hitPos = getHitPos();
      matHit.M41 = hitPos.X;
      matHit.M42 = hitPos.Y;
      matHit.M43 = hitPos.Z;
      matHit.M44 = 1.0f;
      return matHit;
    }
    /// <summary>
    /// Uses the same basis as the enemy: mRot is forward, world up is Y, and X is Y cross forward.
    /// No scaling is applied.
    /// </summary>
    public Matrix getMat() {
      Matrix mat = new Matrix();
      Vector3 vec3Z = Vector3.Normalize(mRot);
      Vector3 vec3Y = new Vector3(0.0f, 1.0f, 0.0f);
      Vector3 vec3X = Vector3.Cross(vec3Y, vec3Z);
      vec3X = Vector3.Normalize(vec3X);

      //X軸の要素
      mat.M11 = vec3X.X;
      mat.M12 = vec3X.Y;
      mat.M13 = vec3X.Z;
      mat.M14 = 0.0f;

      //Y軸の要素
      mat.M21 = vec3Y.X;
      mat.M22 = vec3Y.Y;
      mat.M23 = vec3Y.Z;
      mat.M24 = 0.0f;

      //Z軸の要素
      mat.M31 = vec3Z.X;
      mat.M32 = vec3Z.Y;
      mat.M33 = vec3Z.Z;
      mat.M34 = 0.0f;

      mat.M41 = mPos.X;
      mat.M42 = mPos.Y;
      mat.M43 = mPos.Z;
      mat.M44 = 1.0f;
      return mat;
    }

    /// <summary>
    /// The shadow is a flat 3-by-3 scale pinned at Y 0.05 that follows only X and Z.
    /// </summary>
    public Matrix getMatKage() {
      Matrix mat = Matrix.Scaling(mKageSize, 1.0f, mKageSize);
      mat.M41 = mPos.X;
      mat.M42 = 0.05f;
      mat.M43 = mPos.Z;
      mat.M44 = 1.0f;
      return mat;
    }

    /// <summary>
    /// Starts walking at the origin, facing +X, at rest and with full health.
    /// </summary>
    public void init() {
      setSt(stIdo);
      mPos.X = 0.0f;
      mPos.Y = 0.0f;
      mPos.Z = 0.0f;
      mRot.X = 1.0f;
      mRot.Y = 0.0f;
      mRot.Z = 0.0f;
      mVel.X = 0.0f;
      mVel.Y = 0.0f;
      mVel.Z = 0.0f;

      mHp = mHpMax;
    }
    public void move(MyKey aKey, List<MySound> aSnd) {
      if ((getSt() == stTati) || (getSt() == stIdo)||(getSt()==stJump)) {
        Vector3 vecKey = new Vector3(0.0f, 0.0f, 0.0f);
        // Up beats down and left beats right when both keys are held, so each axis gets -1, 0 or
        // 1.
        if (aKey.get(aKey.keyUp)) {
          vecKey.Z = 1.0f;
        }else if (aKey.get(aKey.keyDn)) {
          vecKey.Z = -1.0f;
        }
        if (aKey.get(aKey.keyLt)) {
          vecKey.X = -1.0f;
        }else if (aKey.get(aKey.keyRt)) {
          vecKey.X = +1.0f;
        }
        vecKey.Y = 0.0f;
        float len = Vector3.Length(vecKey);
        // Facing changes only while a key is held, so releasing the keys keeps the last direction.
        if (len > 0.100f) {
          mRot = Vector3.Normalize(vecKey);
        }
        // Normalizing keeps diagonal speed at mVelIdo: (1,0,1) becomes about (0.707,0,0.707).
        vecKey = Vector3.Normalize(vecKey);
        if (getSt() == stTati || (getSt() == stIdo)||(getSt()==stJump)) {
          mVel.X = mVelIdo * vecKey.X;
          mVel.Z = mVelIdo * vecKey.Z;
        }
      }

      // A jump can start only from standing or walking, so no second jump begins in mid-air. The
      // state is set before the switch, so the switch already sends this frame to moveStJump.
      if ((getSt() == stTati) || (getSt() == stIdo)) {
        if (aKey.getOn(aKey.keyX)) {
          setSt(stJump);
          aSnd[seJump].play();
        }
      }

      switch (getSt()) {
        case stNot:
          moveStNot();
          break;
        case stTati:
          moveStTati(aKey, aSnd);
          break;
        case stIdo:
          moveStIdo(aKey, aSnd);
          break;
        case stJump:
          moveStJump(aKey, aSnd);
          break;
        case stDame:
          moveStDame(aKey, aSnd);
          break;
        case stDown:
          moveStDown(aKey, aSnd);
          break;
        case stOki:
          moveStOki(aKey, aSnd);
          break;
        case stKuri:
          moveStKuri();
          break;
        case stShot:
          moveStShot(aKey, aSnd);
          break;
      }
    }

    public void moveStNot() {
      if (mStSub == stStart) {
        nextStSub();
      }else if (mStSub == 1) {
      }
    }
    public void moveStTati(MyKey aKey, List<MySound> aSnd) {
      if (mStSub == stStart) {
        nextStSub();
      }else if(mStSub==1) {
        if (aKey.get(aKey.keyUp) || aKey.get(aKey.keyDn) || aKey.get(aKey.keyLt) || aKey.get(aKey.keyRt)) {
          setSt(stIdo);
          moveStIdo(aKey, aSnd);
        }
      }
    }
    /// <summary>
    /// Moves by the X/Z velocity set in move, and mCount cycles 0..9. With no direction key held,
    /// the player goes to standing in the same frame.
    /// </summary>
    public void moveStIdo(MyKey aKey, List<MySound> aSnd) {
      if (mStSub == stStart) {
        mCount = 0;
        nextStSub();
      } else if (mStSub == 1) {
        mPos += mVel;
        mCount++;
        if (mCount > 9) {
          mCount = 0;
        }
        if (aKey.get(aKey.keyUp) == false && aKey.get(aKey.keyDn) == false &&
          aKey.get(aKey.keyLt) == false && aKey.get(aKey.keyRt) == false) {
          setSt(stTati);
          moveStTati(aKey, aSnd);
        }
      }
    }
    /// <summary>
    /// With mVelJump 2.0 and mG -0.1, Y after k frames is 2k - 0.05k(k+1). It is 0 on frame 39 and
    /// first negative on frame 40, where the player lands. X and Z keep following the keys because
    /// move updates them in stJump.
    /// </summary>
    public void moveStJump(MyKey aKey, List<MySound> aSnd) {
      if (mStSub == stStart) {
        mVel.Y = mVelJump;
        nextStSub();
      }else if (mStSub == 1) {
        mVel.Y += mG;
        mPos += mVel;
        if (mPos.Y < 0.0f) {
          mPos.Y = 0.0f;
          mVel.Y = 0.0f;
          setSt(stTati);
          moveStTati(aKey, aSnd);
        }
      }
    }
    /// <summary>
    /// Health drops once, in setup, and the player is thrown along mRotDame. On landing, health of
    /// zero or less leads to stNot, otherwise to stDown, so with mHpMax 3 the third hit is the
    /// last.
    /// </summary>
    public void moveStDame(MyKey aKey, List<MySound> aSnd) {
      if (mStSub == stStart) {
        mVel.Y = mVelYDame;
        mVel.X = mVelXZDame * mRotDame.X;
        mVel.Z = mVelXZDame * mRotDame.Z;
        mHp--;
        nextStSub();
      }else if (mStSub == 1) {
        mVel.Y += mG;
        mPos += mVel;
        if (mPos.Y < 0.0f) {
          mPos.Y = 0.0f;
          mVel.Y = 0.0f;
          mVel.X = 0.0f;
          mVel.Z = 0.0f;
          if (mHp <= 0) {
            setSt(stNot);
            moveStNot();
          } else {
            setSt(stDown);
            moveStDown(aKey, aSnd);
          }
        }
      }
    }
    /// <summary>
    /// The player lies for mCntDown + 1 = 21 counted frames, because mCount must exceed 20, and
    /// then gets up.
    /// </summary>
    public void moveStDown(MyKey aKey, List<MySound> aSnd) {
      if (mStSub == stStart) {
        mCount = 0;
        aSnd[seDown].play();
        nextStSub();
      }else if (mStSub == 1) {
        mCount++;
        if (mCount > mCntDown) {
          setSt(stOki);
          moveStOki(aKey, aSnd);
        }
      }
    }
    /// <summary>
    /// A small hop forward along mRot: with 1.0 upward speed and mG -0.1 it lands on frame 20, and
    /// the player then stands.
    /// </summary>
    public void moveStOki(MyKey aKey, List<MySound> aSnd) {
      if (mStSub == stStart) {
        mVel.Y = mVelYOki;
        mVel.X = mVelXZOki * mRot.X;
        mVel.Z = mVelXZOki * mRot.Z;
        aSnd[seOki].play();
        nextStSub();
      }else if (mStSub == 1) {
        mVel.Y += mG;
        mPos += mVel;
        if (mPos.Y < 0.0f) {
          mPos.Y = 0.0f;
          mVel.Y = 0.0f;
          mVel.X = 0.0f;
          mVel.Z = 0.0f;
          setSt(stTati);
          moveStTati(aKey, aSnd);
        }
      }
    }
    /// <summary>
    /// The player recoils opposite to mRot with the same 1.0 upward hop, lands on frame 20 and then
    /// lies down through stDown.
    /// </summary>
    public void moveStShot(MyKey aKey, List<MySound> aSnd) {
      if (mStSub == stStart) {
        mVel.Y = mVelYShot;
        mVel.X = mVelXZShot * -mRot.X;
        mVel.Z = mVelXZShot * -mRot.Z;
        nextStSub();
      }
      else if (mStSub == 1) {
        mVel.Y += mG;
        mPos += mVel;
        if (mPos.Y < 0.0f) {
          mPos.Y = 0.0f;
          mVel.Y = 0.0f;
          mVel.X = 0.0f;
          mVel.Z = 0.0f;
          setSt(stDown);
          moveStDown(aKey, aSnd);
        }
      }
    }
    /// <summary>
    /// Holds the player still, since no velocity is applied in this state.
    /// </summary>
    public void moveStKuri() {
      if (mStSub == stStart) {
        nextStSub();
      }
      else if (mStSub == 1) {
      }
    }
    /// <summary>
    /// Keeps the walk-frame counter cycling 0..9 without moving the player.
    /// </summary>
    public void moveEnd() {
      if (mStSub == stStart) {
        mCount = 0;
        nextStSub();
      }else if (mStSub == 1) {
        mCount++;
        if (mCount > 9) {
          mCount = 0;
        }
      }
    }
  }
}
