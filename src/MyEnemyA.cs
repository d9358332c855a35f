/*
 * Simulates one enemy as a state machine built on MySt. move sends each frame to the current
 * state's handler. Each handler runs a setup branch while mStSub equals stStart, advances with
 * nextStSub, and then runs its per-frame branch while mStSub is 1. A handler that ends its state
 * calls setSt and then the next state's handler, so the next state's code runs in the same frame.
 * All handlers share the position, facing and velocity, which the matrix getters turn into body,
 * hit-sphere and shadow transforms.
 */
using System;
using System.Collections.Generic;
using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;

namespace ActGame {
  class MyEnemyA : MySt {
    public const int stNot = 0;
    public const int stIdo = 1;
    public const int stAtk = 2;
    public const int stDame = 3;
    public const int stNeru = 4;
    public const int stOdrk = 5;
    public const int stAtWk = 6;

    public const int seBom = 0;
    public const int seJump = 1;

    int mCount;
    Vector3 mPos;
    Vector3 mRot;
    Vector3 mVel;
    Vector3 mRotDame;

    /// <summary>
    /// Speeds and gravities are per frame: each airborne step adds gravity to velocity and then
    /// adds velocity to position.
    /// </summary>
    float mSize = 1.5f;
    float mG = -0.1f;
    float mVelIdo = 0.5f;
    float mVelOdrk = 1.0f;
    float mGOdrk = -0.04f;
    float mVelAtk = 1.0f;
    float mGAtk = -0.04f;
    float mVelXZAtk = 1.0f;
    int mCntAtkJumpNum = 5;
    float mVelYDame = 2.0f;
    float mVelXZDame = 1.0f;
    int mCntDame = 20;
    float mKageSize = 13.0f;
    float mHitR = 10.0f;
    float mHitROdrk = 120.0f;
    float mHitRAtk = 50.0f;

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
    public float getHitROdrk() {
      return mHitROdrk;
    }
    public float getHitRAtk() {
      return mHitRAtk;
    }
    /// <summary>
    /// The hit sphere's centre sits mHitR above the feet, so a radius-10 sphere rests on the ground
    /// when mPos.Y is 0.
    /// </summary>
    public Vector3 getHitPos() {
      Vector3 hitPos = mPos;
      hitPos.Y += mHitR;
      return hitPos;
    }
    public int getCount() {
      return mCount;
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
    /// mRot is used as the forward (Z) axis and world up as Y, with X as Y cross Z.
    /// matSize.Multiply(mat) yields scale times rotation-translation, so the enemy is sized by
    /// mSize in its own space.
    /// </summary>
    public Matrix getMat() {
      Matrix mat = new Matrix();
      Matrix matSize = Matrix.Scaling(mSize, mSize, mSize);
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

      matSize.Multiply(mat);
      return matSize;
    }

    /// <summary>
    /// The shadow is flattened to a 13-by-13 scale at a fixed height of 0.05 and ignores mPos.Y, so
    /// it stays on the ground during hops.
    /// </summary>
    public Matrix getMatKage() {
      Matrix mat = Matrix.Scaling(mKageSize, 1.0f, mKageSize);
      mat.M41 = mPos.X;
      mat.M42 = 0.05f;
      mat.M43 = mPos.Z;
      mat.M44 = 1.0f;
      return mat;
    }

    public void init() {
      setSt(stNeru);
      mPos.X = 0.0f;
      mPos.Y = 0.0f;
      mPos.Z = 0.0f;
      mRot.X = 1.0f;
      mRot.Y = 0.0f;
      mRot.Z = 0.0f;
    }
    public void move(List<MySound> aSnd) {
      switch (getSt()) {
        case stNot:
          moveStNot();
          break;
        case stIdo:
          moveStIdo(aSnd);
          break;
        case stAtk:
          moveStAtk(aSnd);
          break;
        case stDame:
          moveStDame(aSnd);
          break;
        case stNeru:
          moveStNeru(aSnd);
          break;
        case stOdrk:
          moveStOdrk(aSnd);
          break;
      }
    }

    public void moveStNot() {
      if (mStSub == stStart) {
        nextStSub();
      }
      else if (mStSub == 1) {

      }
    }
    /// <summary>
    /// Walking sets only X and Z velocity, taken from the facing. mCount cycles 0..9 and selects
    /// the two walk frames in MyEnemyADraw.
    /// </summary>
    public void moveStIdo(List<MySound> aSnd) {
      if (mStSub == stStart) {
        mCount = 0;
        mVel.X = mVelIdo * mRot.X;
        mVel.Z = mVelIdo * mRot.Z;
        nextStSub();
      }
      else if (mStSub == 1) {
        mPos += mVel;
        mCount++;
        if (mCount > 9) {
          mCount = 0;
        }
      }
    }
    public void moveStAtk(List<MySound> aSnd) {
      if (mStSub == stStart) {
        mVel.Y = mVelAtk;
        mVel.X = mVelXZAtk * mRot.X;
        mVel.Z = mVelXZAtk * mRot.Z;
        mCount = 0;
        nextStSub();
      }
      else if (mStSub == 1) {
        // With mVelAtk 1.0 and mGAtk -0.04, Y after k frames is k - 0.02k(k+1). It first drops
        // below zero on frame 50 with a velocity of -1.0, which the bounce flips to +1.0.
        mVel.Y += mGAtk;
        mPos += mVel;
        if (mPos.Y < 0.0f) {
          mPos.Y = 0.0f;
          mVel.Y = -mVel.Y;
          mCount++;
          // After mCntAtkJumpNum landings (5) the enemy switches to walking. The jump sound plays
          // only on the earlier landings.
          if (mCount >= mCntAtkJumpNum) {
            setSt(stIdo);
            moveStIdo(aSnd);
            // This is zeroed after moveStIdo because the walking setup leaves Y velocity alone.
            // Without it, the bounce speed would lift the walking enemy.
            mVel.Y = 0.0f;
          }
          else {
            aSnd[seJump].play();
          }
        }
      }
    }
    public void moveStDame(List<MySound> aSnd) {
      if (mStSub == stStart) {
        mCount = 0;
        mVel.Y = mVelYDame;
        mVel.X = mVelXZDame * mRotDame.X;
        mVel.Z = mVelXZDame * mRotDame.Z;
        nextStSub();
      }
      else if (mStSub == 1) {
        // There is no ground clamp here. After mCntDame + 1 = 21 frames, Y is 2*21 - 0.05*21*22 =
        // 18.9, so the enemy enters stNot while still in the air.
        mCount++;
        mVel.Y += mG;
        mPos += mVel;
        if (mCount > mCntDame) {
          setSt(MyEnemyA.stNot);
          moveStNot();
        }
      }
    }
    public void moveStNeru(List<MySound> aSnd) {
      if (mStSub == stStart) {
        nextStSub();
      }
      else if(mStSub==1) {
      }
    }
    /// <summary>
    /// The enemy jumps straight up with no sideways speed. With 1.0 and -0.04 it lands on frame 50
    /// and starts walking along mRot.
    /// </summary>
    public void moveStOdrk(List<MySound> aSnd) {
      if (mStSub == stStart) {
        mVel.X = 0.0f;
        mVel.Y = mVelOdrk;
        mVel.Z = 0.0f;
        nextStSub();
      }
      else if (mStSub == 1) {
        mVel.Y += mGOdrk;
        mPos += mVel;
        if (mPos.Y < 0.0f)
        {
          mPos.Y = 0.0f;
          mVel.Y = 0.0f;
          setSt(stIdo);
          moveStIdo(aSnd);
        }
      }
    }
    /// <summary>
    /// Advances only the walk-frame counter and leaves the enemy where it is.
    /// </summary>
    public void moveEnd() {
      if (mStSub == stStart) {
        mCount = 0;
        nextStSub();
      }
      else if (mStSub == 1) {
        mCount++;
        if (mCount > 9) {
          mCount = 0;
        }
      }
    }
  }
}
