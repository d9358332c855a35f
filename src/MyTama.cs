/*
 * A projectile that moves flat in the XZ plane along its direction, spins about its own forward
 * axis, and switches to stNot after getting more than 50 units from where init placed it. init
 * records the start point and enters stVis. The first stVis tick builds the velocity from mRot,
 * and later ticks advance the position and spin. getMat gives the oriented, scaled and spun draw
 * matrix; getMatHit gives a matrix scaled by the hit radius at the same point.
 */
using System;
using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;

namespace ActGame{
class MyTama : MySt{

  public const int stNot = 0;
  public const int stVis = 1;

  Vector3 mPos;
  Vector3 mRot;
  Vector3 mVel;

  float mVelXZ = 1.0f;

  float mAngAdd = 3.0f;
  float mAng;

  Vector3 mPosOri;

  float mSize = 3.0f;
  /// <summary>
  /// Used both by getHitR and as the scale in getMatHit, so a drawn hit sphere matches the radius
  /// used for collisions.
  /// </summary>
  float mHitR = 7.0f;

  public void setPos(Vector3 aPos){
    mPos = aPos;
  }

  public Vector3 getPos(){
    return mPos;
  }

  public void setRot(Vector3 aRot){
    mRot = aRot;
  }

  public Vector3 getRot(){
    return mRot;
  }

  public float getHitR(){
    return mHitR;
  }

  public Vector3 getHitPos(){
    return mPos;
  }

  public Matrix getMatHit(){
    Matrix mat = Matrix.Scaling(new Vector3(mHitR, mHitR, mHitR));
    Vector3 pos = getHitPos();
    mat.M41 = pos.X;
    mat.M42 = pos.Y;
    mat.M43 = pos.Z;
    mat.M44 = 1.0f;

    return mat;
  }

  public Matrix getMat(){
    // Starts as all zeros; every element is assigned below before use.
    Matrix mat = new Matrix();

    Matrix sclMat = Matrix.Scaling(new Vector3(mSize, mSize, mSize));

    Matrix rotAngMat = Matrix.RotationZ(MyMath.ToRadian(mAng));

    // Scale times the spin about local Z.
    sclMat.Multiply(rotAngMat);

    // mRot must be non-zero and not straight up or down, since its cross product with Y would be
    // zero there.
    Vector3 rot = Vector3.Normalize(mRot);
    Vector3 vecY = new Vector3(0.0f , 1.0f , 0.0f);
    // Cross(Y, Z) is X, so mRot (0,0,1) gives vecX (1,0,0) and an unrotated basis.
    Vector3 vecX = Vector3.Cross(vecY, rot);
    vecX = Vector3.Normalize(vecX);

    mat.M11 = vecX.X;
    mat.M12 = vecX.Y;
    mat.M13 = vecX.Z;
    mat.M14 = 0.0f;
    
    // World up is kept instead of being recomputed, so the basis is orthonormal only when mRot has
    // no Y component.
    mat.M21 = vecY.X;
    mat.M22 = vecY.Y;
    mat.M23 = vecY.Z;
    mat.M24 = 0.0f;
    
    mat.M31 = rot.X;
    mat.M32 = rot.Y;
    mat.M33 = rot.Z;
    mat.M34 = 0.0f;

    mat.M41 = mPos.X;
    mat.M42 = mPos.Y;
    mat.M43 = mPos.Z;
    mat.M44 = 1.0f;

    // Final order: scale, spin about local Z, then orientation and translation.
    sclMat.Multiply(mat);

    return sclMat;
  }

  public void init(Vector3 aPos , Vector3 aRot){
    setSt(stVis);

    mPos = aPos;
    mRot = aRot;

    mPosOri = mPos;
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

  public void moveStNot(){
    if(mStSub == 0){
      nextStSub();
    }else if(mStSub == 1){
    }
  }

  private void moveStVis(){
    if(mStSub == 0){
      mAng = 0.0f;

      mVel.Y = 0.0f;
      // mRot's X and Z are used unnormalized, so speed is mVelXZ times mRot's horizontal length;
      // e.g. mRot (0,0,1) moves 1 unit per tick.
      mVel.X = mVelXZ*mRot.X;
      mVel.Z = mVelXZ*mRot.Z;
      nextStSub();
    }else if(mStSub == 1){
      mAng += mAngAdd;
      // Keeps the spin angle within 0..360.
      if(mAng > 360.0f){
        mAng -= 360.0f;
      }
      mPos += mVel;

      // setPos does not update mPosOri, so the limit is counted from the init position; at 1 unit
      // per tick it ends on tick 51.
      if((mPosOri - mPos).Length() > 50.0f){
        setSt(stNot);
        moveStNot();
      }
    }
  }
 }
}
