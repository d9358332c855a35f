/*
 * Builds a view matrix around the player position according to the camera state. stYoko and
 * stTate/stBoss use fixed offsets, the blend states move linearly between them using mCount, and
 * stKuri orbits the player using mAng. move advances mCount or mAng each tick, and getMat reads
 * them, so move should run before getMat in a frame. When a blend finishes, move switches to its
 * target state.
 */
namespace ActGame{
using System;
using Microsoft.DirectX;


class MyCam : MySt{

  public const int stNot = 0;//操作を受け付けない

  public const int stYoko = 1;
  public const int stTate = 2;
  public const int stYtoT = 3;
  public const int stTtoY = 4;
  public const int stBoss = 5;
  public const int stYtoB = 6;
  public const int stKuri = 7;//プレーヤの周りを回る

  /// <summary>
  /// MyMath.line maps mCount 0..30 onto the start..end offset; e.g. mCount 15 gives the midpoint.
  /// </summary>
  int mCntTo = 30;//この時間かけて遷移

  float mAngVel = 1.0f;//回転速度
  /// <summary>
  /// Once mAng passes this, it is reset to mAngIni.
  /// </summary>
  float mAngMax = 360.0f;

  float mLen = 14.0f;//プレーヤからカメラを何ユニット離すか。

  /// <summary>
  /// Heights above the player of the orbiting camera and of its look-at point.
  /// </summary>
  float mPosYKuri = 3.0f;
  float mTarYKuri = 3.0f;

  int mCount;

  float mAng;
  float mAngIni;

  public Matrix getMat(Vector3 aPlyrPos){
    // States without a case, stNot included, return this identity matrix.
    Matrix mat = Matrix.Identity;

    switch(getSt()){ 

    case stYoko:

      // stYoko sits 30 to the side, 60 back and 60 up, looking at a point 30 to the side and 15
      // up, so it looks down.
      Vector3 p1 = aPlyrPos;
      p1.X += 30.0f;
      p1.Z -= 60.0f;
      p1.Y += 60.0f;

      Vector3 t1 = aPlyrPos;
      t1.X += 30.0f;
      t1.Y += 15.0f;

      mat = Matrix.LookAtLH(p1 ,t1 , new Vector3(0.0f , 1.0f , 0.0f));

      break;
    case stTate:

      // The camera is 70 behind at height 20, looking at the same height, so the view is level.
      Vector3 p2 = aPlyrPos;
      p2.Z -= 70.0f;
      p2.Y += 20.0f;

      Vector3 t2 = aPlyrPos;
      t2.Y += 20.0f;

      mat = Matrix.LookAtLH(p2 ,t2 , new Vector3(0.0f , 1.0f , 0.0f));

      break;

    case stYtoT:

      Vector3 p1Y = aPlyrPos;
      p1Y.X += 30.0f;
      p1Y.Z -= 60.0f;
      p1Y.Y += 60.0f;

      Vector3 t1Y = aPlyrPos;
      t1Y.X += 30.0f;
      t1Y.Y += 15.0f;

      Vector3 p2T = aPlyrPos;
      p2T.Z -= 70.0f;
      p2T.Y += 20.0f;

      Vector3 t2T = aPlyrPos;
      t2T.Y += 20.0f;

      Vector3 p;
      // Each component runs from the stYoko value at mCount 0 to the stTate value at mCount 30;
      // e.g. camera Y: line(0,30,60,20,15) = -40/30*15+60 = 40.
      p.X = MyMath.line(0.0f, mCntTo, p1Y.X, p2T.X, mCount);
      p.Y = MyMath.line(0.0f, mCntTo, p1Y.Y, p2T.Y, mCount);
      p.Z = MyMath.line(0.0f, mCntTo, p1Y.Z, p2T.Z, mCount);

      Vector3 t;
      t.X = MyMath.line(0.0f, mCntTo, t1Y.X, t2T.X, mCount);
      t.Y = MyMath.line(0.0f, mCntTo, t1Y.Y, t2T.Y, mCount);
      t.Z = MyMath.line(0.0f, mCntTo, t1Y.Z, t2T.Z, mCount);

      mat = Matrix.LookAtLH(p ,t , new Vector3(0.0f , 1.0f , 0.0f));

      break;

    case stTtoY:

      Vector3 p1YY = aPlyrPos;
      p1YY.X += 30.0f;
      p1YY.Z -= 60.0f;
      p1YY.Y += 60.0f;

      Vector3 t1YY = aPlyrPos;
      t1YY.X += 30.0f;
      t1YY.Y += 15.0f;

      Vector3 p2TY = aPlyrPos;
      p2TY.Z -= 70.0f;
      p2TY.Y += 20.0f;

      Vector3 t2TY = aPlyrPos;
      t2TY.Y += 20.0f;

      Vector3 pY;
      // The start and end arguments are swapped, so this blend begins at the stTate offset and
      // ends at stYoko.
      pY.X = MyMath.line(0.0f, mCntTo, p2TY.X, p1YY.X, mCount);
      pY.Y = MyMath.line(0.0f, mCntTo, p2TY.Y, p1YY.Y, mCount);
      pY.Z = MyMath.line(0.0f, mCntTo, p2TY.Z, p1YY.Z, mCount);

      Vector3 tY;
      tY.X = MyMath.line(0.0f, mCntTo, t2TY.X, t1YY.X, mCount);
      tY.Y = MyMath.line(0.0f, mCntTo, t2TY.Y, t1YY.Y, mCount);
      tY.Z = MyMath.line(0.0f, mCntTo, t2TY.Z, t1YY.Z, mCount);

      mat = Matrix.LookAtLH(pY ,tY , new Vector3(0.0f , 1.0f , 0.0f));

      break;

    case stBoss:

      // The same offset as stTate.
      Vector3 p2B = aPlyrPos;
      p2B.Z -= 70.0f;
      p2B.Y += 20.0f;

      Vector3 t2B = aPlyrPos;
      t2B.Y += 20.0f;

      mat = Matrix.LookAtLH(p2B ,t2B , new Vector3(0.0f , 1.0f , 0.0f));

      break;

    case stYtoB:

      Vector3 p1YB = aPlyrPos;
      p1YB.X += 30.0f;
      p1YB.Z -= 60.0f;
      p1YB.Y += 60.0f;

      Vector3 t1YB = aPlyrPos;
      t1YB.X += 30.0f;
      t1YB.Y += 15.0f;

      Vector3 p2TB = aPlyrPos;
      p2TB.Z -= 70.0f;
      p2TB.Y += 20.0f;

      Vector3 t2TB = aPlyrPos;
      t2TB.Y += 20.0f;

      Vector3 pB;
      // The same blend as stYtoT; only the state entered afterwards differs.
      pB.X = MyMath.line(0.0f, mCntTo, p1YB.X, p2TB.X, mCount);
      pB.Y = MyMath.line(0.0f, mCntTo, p1YB.Y, p2TB.Y, mCount);
      pB.Z = MyMath.line(0.0f, mCntTo, p1YB.Z, p2TB.Z, mCount);

      Vector3 tB;
      tB.X = MyMath.line(0.0f, mCntTo, t1YB.X, t2TB.X, mCount);
      tB.Y = MyMath.line(0.0f, mCntTo, t1YB.Y, t2TB.Y, mCount);
      tB.Z = MyMath.line(0.0f, mCntTo, t1YB.Z, t2TB.Z, mCount);

      mat = Matrix.LookAtLH(pB ,tB , new Vector3(0.0f , 1.0f , 0.0f));

      break;

    case stKuri:

      Vector3 tarKuri = aPlyrPos;
      tarKuri.Y += mTarYKuri;

      Vector3 posKuri = aPlyrPos;
      posKuri.Y += mPosYKuri;
      // mAng 0 puts the camera mLen (14) along +Z from the player; mAng 90 puts it 14 along +X.
      posKuri.X += mLen*((float)Math.Sin(MyMath.ToRadian(mAng)));
      posKuri.Z += mLen*((float)Math.Cos(MyMath.ToRadian(mAng)));

      mat = Matrix.LookAtLH(posKuri , tarKuri , new Vector3(0.0f , 1.0f , 0.0f));

      break;
    }

    return mat;
  }

  public void init(){
    // The camera starts in the side view.
    setSt(stYoko);
  }

  public void move(){
    switch(getSt()){
    default:
      break;
    case stNot:
      moveStNot();
      break;
    case stYoko:
      moveStYoko();
      break;
    case stTate:
      moveStTate();
      break;
    case stYtoT:
      moveStYtoT();
      break;
    case stTtoY:
      moveStTtoY();
      break;
    case stBoss:
      moveStBoss();
      break;
    case stYtoB:
      moveStYtoB();
      break;
    case stKuri:
      moveStKuri();
      break;
    }
  }

  private void moveStNot(){
    if(mStSub == 0){
      nextStSub();
    }else if(mStSub == 1){
    }
  }

  private void moveStYoko(){
    if(mStSub == 0){
      nextStSub();
    }else if(mStSub == 1){
    }
  }

  private void moveStTate(){
    if(mStSub == 0){
      nextStSub();
    }else if(mStSub == 1){
    }
  }

  private void moveStYtoT(){
    if(mStSub == 0){
      mCount = 0;
      nextStSub();
    }else if(mStSub == 1){
      mCount++;
      // Strict comparison: the last blended frame uses mCount 30, and the state changes on the
      // tick mCount becomes 31.
      if(mCount > mCntTo){
        setSt(stTate);
        // Runs the target state's handler in the same tick.
        moveStTate();
      }
    }
  }

  private void moveStTtoY(){
    if(mStSub == 0){
      mCount = 0;
      nextStSub();
    }else if(mStSub == 1){
      mCount++;
      if(mCount > mCntTo){
        setSt(stYoko);
        moveStYoko();
      }
    }
  }

  private void moveStBoss(){
    if(mStSub == 0){
      nextStSub();
    }else if(mStSub == 1){
    }
  }

  private void moveStYtoB(){
    if(mStSub == 0){
      mCount = 0;
      nextStSub();
    }else if(mStSub == 1){
      mCount++;
      if(mCount > mCntTo){
        setSt(stBoss);
        moveStBoss();
      }
    }
  }

  public void moveStKuri(){
    if(mStSub == 0){
      // mAngIni is not assigned anywhere in this class, so it holds the float default 0 and the
      // orbit starts at angle 0.
      mAng = mAngIni;
      nextStSub();
    }else if(mStSub == 1){
      mAng += mAngVel;
      // With mAngVel 1, the angle runs 1, 2, … 360, and 361 is reset to mAngIni.
      if(mAng > mAngMax){
        mAng = mAngIni;
      }
    }
  }
}

}
