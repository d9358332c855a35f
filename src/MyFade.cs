/*
 * Drives an alpha value and a position at depth aZ through four states. stNtoB ramps alpha from 0
 * to 1 and settles in stBlack, and stBtoN ramps it from 1 to 0 and ends in stNot. init must run
 * first to set the state, the depth and the ramp length mCountMax.
 */
using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;

namespace ActGame {
  class MyFade : MySt {
    public const int stNot = 0;
    public const int stBlack = 1;
    public const int stBtoN = 2;
    public const int stNtoB = 3;

    Vector3 mPos;
    float mAlpha;

    int mCountMax;
    int mCount;

    public float getAlpha() {
      return mAlpha;
    }
    public Matrix getMat() {
      Matrix mat = Matrix.Scaling(1.0f, 1.0f, 1.0f);
      mat.M41 = mPos.X;
      mat.M42 = mPos.Y;
      mat.M43 = mPos.Z;
      mat.M44 = 1.0f;
      return mat;
    }
    /// <summary>
    /// Same as getMat, but with Z negated.
    /// </summary>
    public Matrix getMatCam() {
      Matrix mat = Matrix.Scaling(1.0f, 1.0f, 1.0f);
      mat.M41 = mPos.X;
      mat.M42 = mPos.Y;
      mat.M43 = -mPos.Z;
      mat.M44 = 1.0f;
      return mat;
    }

    public void init(int aSt, float aZ, int aCount) {
      setSt(aSt);
      mPos = new Vector3(0.0f, 0.0f, aZ);
      mCountMax = aCount;
    }
    public void move() {
      switch (getSt()) {
        case stNot:
          moveStNot();
          break;
        case stBlack:
          moveStBlack();
          break;
        case stBtoN:
          moveStBtoN();
          break;
        case stNtoB:
          moveStNtoB();
          break;
      }
    }
    void moveStNot() {
      if (mStSub == stStart) {
        nextStSub();
      }
      else if (mStSub == 1) {
      }
    }
    void moveStBlack() {
      if (mStSub == stStart) {
        mAlpha = 1.0f;
        nextStSub();
      }
      else if (mStSub == 1) {
      }
    }
    void moveStBtoN() {
      if (mStSub == stStart) {
        mAlpha = 1.0f;
        mCount = 0;
        nextStSub();
      }
      else if (mStSub == 1) {
        // The arguments pair count 0 with alpha 1 and mCountMax with alpha 0. mCount runs from 0
        // to mCountMax, so the ramp lasts mCountMax + 1 frames, for example 31 frames for a length
        // of 30.
        mAlpha = MyMath.line(0.0f, mCountMax, 1.0f, 0.0f, mCount);
        mCount++;
        if (mCount > mCountMax) {
          setSt(MyFade.stNot);
          moveStNot();
        }
      }
    }
    void moveStNtoB() {
      if (mStSub == stStart) {
        mAlpha = 0.0f;
        mCount = 0;
        nextStSub();
      }
      else if (mStSub == 1) {
        mAlpha = MyMath.line(0.0f, mCountMax, 0.0f, 1.0f, mCount);
        mCount++;
        // stBlack holds alpha at 1, so a finished fade to black stays dark until another state is
        // set.
        if (mCount > mCountMax) {
          setSt(MyFade.stBlack);
          moveStBlack();
        }
      }
    }

  }
}
