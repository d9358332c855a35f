/*
 * One explosion particle. It starts at the local origin with a random velocity, drifts for a fixed
 * count of ticks, then waits a shorter count before reporting stNot so its owner can tell it has
 * finished. Its position is local, so its getMat is multiplied by the owner's matrix when drawn.
 */
namespace ActGame{
using System;
using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;

class MyBomPMini : MySt{

  public const int stNot  = 0;
  public const int stBom  = 1;//出現
  public const int stStp  = 2;//消える

  Vector3 mPos;
  Vector3 mVel;

  float mVBom = 0.3f;

  int mCntBom = 1000;
  int mCntStp = 30;

  int mCount;

  float mSize = 0.5f;

  System.Random mRand;

  public Matrix getMat(){
    Matrix mat = Matrix.Scaling(new Vector3(mSize, mSize, mSize));
    mat.M41 = mPos.X;
    mat.M42 = mPos.Y;
    mat.M43 = mPos.Z;
    mat.M44 = 1.0f;

    return mat;
  }

  /// <summary>
  /// Must be called before move, because moveStBom reads mRand on its first step.
  /// </summary>
  public void init(System.Random aRand){
    mRand = aRand;

    setSt(stBom);
  }

  public void move(){
    switch(getSt()){
    default:
      break;
    case stNot:
      moveStNot();
      break;
    case stBom:
      moveStBom();
      break;
    case stStp:
      moveStStp();
      break;
    }
  }

  public void moveStNot(){
    if(mStSub == 0){
      nextStSub();
    }else if(mStSub == 1){
    }
  }

  public void moveStBom(){
    if(mStSub == 0){
      mCount = 0;
      mPos = new Vector3(0.0f, 0.0f, 0.0f);
      // Each component is uniform in [-mVBom, mVBom); e.g. NextDouble 0.75 gives 0.75*0.6-0.3 =
      // 0.15.
      mVel = new Vector3((((float)mRand.NextDouble())*2.0f*mVBom - mVBom),
        (((float)mRand.NextDouble())*2.0f*mVBom - mVBom),
        (((float)mRand.NextDouble())*2.0f*mVBom - mVBom));
      nextStSub();
    }else if(mStSub == 1){
      mPos += mVel;
      mCount++;

      // Strict comparison: mCount counts 1, 2, … and the switch happens when it reaches 1001.
      if(mCount > mCntBom){
        setSt(stStp);
        // Runs the new state's handler in this same tick instead of waiting for the next move
        // call.
        moveStStp();
      }
    }
  }

  public void moveStStp(){
    if(mStSub == 0){
      mCount = 0;

      nextStSub();
    }else if(mStSub == 1){
      mCount++;

      // With mCntStp 30, the wait ends when mCount reaches 31.
      if(mCount > mCntStp){
        setSt(stNot);
        moveStNot();
      }
    }
  }
}}
