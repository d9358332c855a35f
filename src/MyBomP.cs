/*
 * Runs a burst of 120 particles. init enters stVis and clears the list; the first stVis tick
 * creates the particles, all sharing one random generator, and later ticks move them. Once every
 * particle reports stNot, the burst switches to stNot, whose first step empties the list.
 */
using System;
using System.Collections.Generic;
using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;

namespace ActGame{
class MyBomP : MySt{

  public const int stNot  = 0;
  public const int stVis  = 1;

  /// <summary>
  /// The loops in moveStVis index up to this count, so the list must hold this many particles
  /// before sub-step 1 runs.
  /// </summary>
  const int mMiniNum = 120;

  Vector3 mPos;

  float mSize = 7.0f;

  public List<MyBomPMini> mMiniList = new List<MyBomPMini>();

  /// <summary>
  /// One generator shared by every particle of this burst.
  /// </summary>
  System.Random mRand = new Random();

  public void setPos(Vector3 aPos){
    mPos = aPos;
  }

  public Matrix getMat(){
    // Uniform scale of mSize (7), with mPos placed in the translation row that Direct3D row-vector
    // matrices use.
    Matrix mat = Matrix.Scaling(new Vector3(mSize, mSize, mSize));
    mat.M41 = mPos.X;
    mat.M42 = mPos.Y;
    mat.M43 = mPos.Z;
    mat.M44 = 1.0f;

    return mat;
  }

  public void init(){
    setSt(stVis);

    mMiniList.Clear();
  }

  public void move(){
    switch(getSt()){
    default:

      break;
    case stNot:
      moveStNot();
      break;
    case stVis:
      moveStVis();
      break;
    }
  }

  private void moveStNot(){
    if(mStSub == 0){
      mMiniList.Clear();//爆発の粒のリストを空に。粒の生成はstVisで。
        
      nextStSub();
    }else if(mStSub == 1){
    }
  }

  private void moveStVis(){
    if(mStSub == 0){

      for(int i = 0; i < mMiniNum; i++){
        MyBomPMini mini = new MyBomPMini();
        mini.init(mRand);
        mMiniList.Add(mini);
      }

      nextStSub();
    }else if(mStSub == 1){
      for(int i = 0; i < mMiniNum; i++){
        mMiniList[i].move();
      }

      // Stops at the first particle not yet in stNot; the burst ends only when all 120 are in
      // stNot.
      bool live = false;

      for(int i = 0; i < mMiniNum; i++){
        if(mMiniList[i].getSt() != MyBomPMini.stNot){
          live = true;
          break;
        }
      }

      if(!live){//爆発の粒が全て消えたら。
        setSt(stNot);
        moveStNot();
      }
    }
  }
}
}
