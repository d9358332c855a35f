/*
 * Holds the position of an object drawn at 2.5 scale, at (-27,-16,0) in stHaji and (-27,-26,0) in
 * stOwa. init selects stHaji.
 */
using Microsoft.DirectX;

namespace ActGame {
  class MyTAxis : MySt {
    public const int stNot = 0;
    public const int stHaji = 1;
    public const int stOwa = 2;

    float mSize = 2.5f;

    Vector3 mPos;

    /// <summary>
    /// Uniform mSize scale with mPos as the translation and no rotation.
    /// </summary>
    public Matrix getMat() {
      Matrix mat = Matrix.Scaling(mSize, mSize, mSize);
      mat.M41 = mPos.X;
      mat.M42 = mPos.Y;
      mat.M43 = mPos.Z;
      mat.M44 = 1.0f;
      return mat;
    }
    public void init() {
      setSt(stHaji);
    }
    public void move() {
      switch (getSt()) {
        case stNot:
          moveStNot();
          break;
        case stHaji:
          moveStHaji();
          break;
        case stOwa:
          moveStOwa();
          break;
      }
    }
    void moveStNot() {
      if (mStSub == stStart) {
        nextStSub();
      } else if (mStSub == 1) {
      }
    }
    /// <summary>
    /// The position is set only in the setup branch, so it changes only when a state is entered.
    /// The per-frame branch does nothing.
    /// </summary>
    void moveStHaji() {
      if (mStSub == stStart) {
        mPos.X = -27.0f;
        mPos.Y = -16.0f;
        mPos.Z = 0.0f;
        nextStSub();
      }else if(mStSub == 1) {
      }
    }
    void moveStOwa() {
      if (mStSub == stStart) {
        mPos.X = -27.0f;
        mPos.Y = -26.0f;
        mPos.Z = 0.0f;
        nextStSub();
      } else if (mStSub == 1) {
      }
    }

  }
}
