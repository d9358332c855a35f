/*
 * Static helpers for degree/radian conversion and straight-line interpolation.
 */
using System;

namespace ActGame{
class MyMath{

  public static float ToRadian(double aAngle){
    return (float)(aAngle/180.0*Math.PI);
  }

  public static double ToDegree(float aRadian){
    return aRadian*180.0f/Math.PI;
  }

  public static float line(float aX1, float aX2, float aY1, float aY2, float aX){
    float x21 = aX2 - aX1;
    float TINY = 0.00005f;
    // If aX2 is less than aX1 + 0.00005, it returns aY1 instead of dividing; e.g.
    // line(0,30,60,20,15) = 40.
    if(x21 < TINY){
      return aY1;
    }else{
      return (aY2 - aY1)/(aX2 - aX1)*(aX - aX1) + aY1;
    }
  }
}}
