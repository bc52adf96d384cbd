/*
 * Small math helpers: rounding up to long, long min and max, and 2D angle and vector conversions
 * as extension methods on Unity vectors.
 */
using System;
using UnityEngine;

public static class PGMath
{
	#region Double

	public static long CeilToLong(double value)
	{
		return (long) Math.Ceiling(value);
	}

	#endregion

	#region Long

	public static long Max(long value1, long value2)
	{
		if (value1 >= value2)
			return value1;
		return value2;
	}

	public static long Min(long value1, long value2)
	{
		if (value1 >= value2)
			return value2;
		return value1;
	}

	#endregion


    public static float Angle2D(Vector3 a, Vector3 b)
    {
        return VectorAngle2D(b - a);
    }

    /// <summary>
    /// Returns radians in [0, 2π) measured from +x. The axis cases come first so Atan never divides
    /// by zero, and the zero vector gives π/2. Example: (1, -1) gives -π/4 + 2π = 7π/4.
    /// </summary>
    public static float VectorAngle2D(this Vector3 v)
    {
        if (v.x==0)
            return v.y>=0 ? Mathf.PI * 0.5f : Mathf.PI * 1.5f;
 
        if (v.y==0)
            return v.x>=0 ? 0 : Mathf.PI;
 
        float val=Mathf.Atan(v.y/ v.x);
 
        if (v.x<0)
            return val+Mathf.PI;
 
        if (v.y<0)
            return val+Mathf.PI * 2f;
 
        return val;
    }

    public static Vector2 ToVector2(this Vector3 v)
    {
        return new Vector2(v.x, v.y);
    }
    
    public static Vector3 ToVector3(this Vector2 v)
    {
        return new Vector3(v.x, v.y);
    }
    
    public static Vector3 ClearZ(this Vector3 v)
    {
        v.z = 0f;
        return v;
    }
}
