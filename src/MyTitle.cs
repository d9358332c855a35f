/*
 * Holds a title model. init enters stVis, and its first tick places the model at (0, -7, 0).
 * getMat returns a uniform 2.5 scale with that translation. Before that first stVis tick, mPos
 * keeps its default of zero.
 */
namespace ActGame{
using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;

class MyTitle : MySt{
  public const int stNot  = 0;
  public const int stVis  = 1;

  Vector3 mPos;

  float mSize = 2.5f;

  /// <summary>
  /// Scale in the diagonal and position in the translation row, the same layout as the other getMat
  /// methods.
  /// </summary>
  public Matrix getMat(){
    Matrix mat = Matrix.Scaling(new Vector3(mSize, mSize, mSize));
    mat.M41 = mPos.X;
    mat.M42 = mPos.Y;
    mat.M43 = mPos.Z;
    mat.M44 = 1.0f;

    return mat;
  }

  public void init(){
    setSt(stVis);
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
      nextStSub();
    }else if(mStSub == 1){
    }
  }

  private void moveStVis(){
    if(mStSub == 0){
      mPos.X = 0.0f;
      mPos.Y = -7.0f;
      mPos.Z = 0.0f;

      nextStSub();
    }else if(mStSub == 1){
    }
  }
}}
