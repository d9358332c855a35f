// Managed DirectX 1.1 の代役 (stand-in): Microsoft.DirectX の数学型と例外。
// ゲームの論理がこの計算に頼るので、計算は本物 (行ベクトル、Direct3D と同じ左手系)。
// 行列の積と逆行列は System.Numerics.Matrix4x4 に任せる。
using System;
using Num = System.Numerics;

namespace Microsoft.DirectX {
  public class DirectXException : Exception {
    public DirectXException(string aMessage) : base(aMessage) { }
  }

  public struct Vector3 {
    public float X, Y, Z;

    public Vector3(float aX, float aY, float aZ) {
      X = aX; Y = aY; Z = aZ;
    }
    public static Vector3 operator +(Vector3 aL, Vector3 aR) {
      return new Vector3(aL.X + aR.X, aL.Y + aR.Y, aL.Z + aR.Z);
    }
    public static Vector3 operator -(Vector3 aL, Vector3 aR) {
      return new Vector3(aL.X - aR.X, aL.Y - aR.Y, aL.Z - aR.Z);
    }
    public float Length() {
      return (float)Math.Sqrt(X * X + Y * Y + Z * Z);
    }
    public static float Length(Vector3 aV) {
      return aV.Length();
    }
    public static Vector3 Cross(Vector3 aL, Vector3 aR) {
      return new Vector3(aL.Y * aR.Z - aL.Z * aR.Y, aL.Z * aR.X - aL.X * aR.Z, aL.X * aR.Y - aL.Y * aR.X);
    }
    // D3DX と同じく、長さ 0 のベクトルは 0 ベクトルのまま返す
    public static Vector3 Normalize(Vector3 aV) {
      float len = aV.Length();
      return len == 0.0f ? aV : new Vector3(aV.X / len, aV.Y / len, aV.Z / len);
    }
  }

  public struct Matrix {
    public float M11, M12, M13, M14;
    public float M21, M22, M23, M24;
    public float M31, M32, M33, M34;
    public float M41, M42, M43, M44;

    public static Matrix Identity {
      get { return fromNum(Num.Matrix4x4.Identity); }
    }
    public static Matrix Scaling(float aX, float aY, float aZ) {
      return fromNum(Num.Matrix4x4.CreateScale(aX, aY, aZ));
    }
    public static Matrix Scaling(Vector3 aV) {
      return Scaling(aV.X, aV.Y, aV.Z);
    }
    public static Matrix Translation(float aX, float aY, float aZ) {
      return fromNum(Num.Matrix4x4.CreateTranslation(aX, aY, aZ));
    }
    public static Matrix RotationZ(float aAngle) {
      return fromNum(Num.Matrix4x4.CreateRotationZ(aAngle));
    }
    // 右手系の CreateLookAt に、注視点を視点の反対側へ置いて渡すと左手系のビュー行列になる
    public static Matrix LookAtLH(Vector3 aEye, Vector3 aAt, Vector3 aUp) {
      return fromNum(Num.Matrix4x4.CreateLookAt(num(aEye), num(aEye + aEye - aAt), num(aUp)));
    }
    public static Matrix PerspectiveFovLH(float aFovY, float aAspect, float aZn, float aZf) {
      Matrix mat = new Matrix();
      mat.M22 = 1.0f / (float)Math.Tan(aFovY / 2.0f);
      mat.M11 = mat.M22 / aAspect;
      mat.M33 = aZf / (aZf - aZn);
      mat.M34 = 1.0f;
      mat.M43 = -aZn * aZf / (aZf - aZn);
      return mat;
    }
    // this = this × aM
    public void Multiply(Matrix aM) {
      this = this * aM;
    }
    public void Invert() {
      Num.Matrix4x4 inv;
      Num.Matrix4x4.Invert(num(this), out inv);
      this = fromNum(inv);
    }
    public static Matrix operator *(Matrix aL, Matrix aR) {
      return fromNum(num(aL) * num(aR));
    }

    static Num.Vector3 num(Vector3 aV) {
      return new Num.Vector3(aV.X, aV.Y, aV.Z);
    }
    static Num.Matrix4x4 num(Matrix aM) {
      return new Num.Matrix4x4(aM.M11, aM.M12, aM.M13, aM.M14, aM.M21, aM.M22, aM.M23, aM.M24,
                               aM.M31, aM.M32, aM.M33, aM.M34, aM.M41, aM.M42, aM.M43, aM.M44);
    }
    static Matrix fromNum(Num.Matrix4x4 aN) {
      return new Matrix {
        M11 = aN.M11, M12 = aN.M12, M13 = aN.M13, M14 = aN.M14,
        M21 = aN.M21, M22 = aN.M22, M23 = aN.M23, M24 = aN.M24,
        M31 = aN.M31, M32 = aN.M32, M33 = aN.M33, M34 = aN.M34,
        M41 = aN.M41, M42 = aN.M42, M43 = aN.M43, M44 = aN.M44
      };
    }
  }
}
