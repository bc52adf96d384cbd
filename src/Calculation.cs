/*
 * Static math and random helpers: clamping, weighted random picks over running sums, and a seeded
 * draw that puts Unity's global seed back afterwards. It also covers a blend keyed to screen
 * shape, degree and radian conversion with 2D rotation, angle normalization with a turn direction,
 * and a slope that avoids dividing by zero. The methods keep no state of their own; only the
 * Unity-random ones read or change the shared UnityEngine.Random generator.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

public static class Calculation
{
    public static float Clamp(float value, float min, float max)
    {
        return value < min ? min : value > max ? max : value;
    }

    public static int UnityRandomWithSeed(int seed, int min, int max)
    {
        // Saves the global seed, reseeds for one draw and then restores it, so the seed other code
        // relies on is unchanged afterwards. The int Range excludes max: min 0 and max 3 give 0, 1
        // or 2.
        var currentState = UnityEngine.Random.seed;
        UnityEngine.Random.seed = seed;
        var value = UnityEngine.Random.Range(min, max);
        UnityEngine.Random.seed = currentState;
        return value;
    }

    public static int GetRandomIdInSet(List<ProbabilitySet> source)
    {
        var totalProbability = 0F;
        for (int i = 0; i < source.Count; i++)
        {
            totalProbability += source[i].Probability;
        }

        // Float Range includes both ends, and the walk below returns the first entry whose running
        // sum reaches the draw. Weights 1 and 3 for ids 7 and 9 give a total of 4; a draw of 2.5
        // passes 1 and stops at 4, returning 9. A draw of exactly 0 returns the first entry, and
        // an empty list returns 0.
        var randomValue = UnityEngine.Random.Range(0, totalProbability);
        var reference = 0F;
        for (int i = 0; i < source.Count; i++)
        {
            reference += source[i].Probability;
            if (randomValue <= reference)
            {
                return source[i].Id;
            }
        }

        return 0; // Empty id
    }

    public static int GetRandomIdInSet(List<ProbabilitySet> source, int seed)
    {
        var totalProbability = 0f;
        for (int i = 0; i < source.Count; i++)
        {
            totalProbability += source[i].Probability;
        }

        // Same walk, but a System.Random built from seed makes the pick repeat for the same seed
        // and list; NextDouble lies in [0, 1), so the draw stays below the total.
        var fromSeed = new System.Random(seed);
        var randomValue = fromSeed.NextDouble() * totalProbability;
        var reference = 0f;
        for (int i = 0; i < source.Count; i++)
        {
            reference += source[i].Probability;
            if (randomValue <= reference)
            {
                return source[i].Id;
            }
        }

        return 0;
    }

    public static T GetRandomObjectInSet<T>(List<T> source, List<float> probabilities)
    {
        var totalProbability = 0F;
        for (int i = 0; i < source.Count; i++)
        {
            // probabilities is read at the same index as source, so it needs at least source.Count
            // entries.
            totalProbability += probabilities[i];
        }

        var randomValue = UnityEngine.Random.Range(0, totalProbability);
        // A draw of exactly 0 returns default(T) instead of an item, and such a draw is certain
        // when the list is empty or every weight is 0.
        if (randomValue == 0)
        {
            return default(T);
        }

        var reference = 0F;
        for (int i = 0; i < source.Count; i++)
        {
            reference += probabilities[i];
            if (randomValue <= reference)
            {
                return source[i];
            }
        }

        return default(T);
    }

    public static float LerpByScreenRatio(float from, float to)
    {
        var ratio = (float)Screen.height / (float)Screen.width;

        var delta = ratio - 4f / 3f;

        var maxDelta = 16f / 9f - 4f / 3f;

        // t is 0 at a 4:3 height-to-width ratio and 1 at 16:9, and Mathf.Lerp clamps t to [0, 1].
        // A 1080x1920 portrait screen gives 1.78 and so returns to; a 1920x1080 landscape screen
        // gives 0.56, a negative t, and so returns from.
        var lerp = delta / maxDelta;

        return Mathf.Lerp(from, to, lerp);
    }

    public static float Angle(Vector3 from, Vector3 to)
    {
        return Calculation.RadiansToAngle(Calculation.AngleInRadians(from, to));
    }

    public static float AngleInRadians(Vector3 from, Vector3 to)
    {
        var vec = to - from;
        // Atan of x over y measures from the y axis and only returns angles between -90 and 90
        // degrees: from (0,0) to (1,1) gives 45. A y difference of 0 gives plus or minus 90, and
        // identical points give NaN.
        return Mathf.Atan(vec.x / vec.y);
    }

    public static Vector3 Rotation2D(Vector3 point, float angle)
    {
        var result = new Vector2(point.x, point.y);
        result = Rotation2D(result, angle);
        return new Vector3(result.x, result.y, point.z);
    }

    /// <summary>
    /// General rotation equations
    /// x' = xcos(phi) − ysin(phi)
    /// y' = xsin(phi) + ycos(phi)]
    /// </summary>
    /// <param name="point"></param>
    /// <param name="angle"></param>
    /// <returns></returns>
    public static Vector2 Rotation2D(Vector2 point, float angle)
    {
        return new Vector2
        {
            x = point.x * Mathf.Cos(angle.AngleToRadians()) - point.y * Mathf.Sin(angle.AngleToRadians()),
            y = point.x * Mathf.Sin(angle.AngleToRadians()) + point.y * Mathf.Cos(angle.AngleToRadians())
        };
    }

    public static Vector3 GetPointFromCircle(Vector3 center, float radius)
    {
        var r = UnityEngine.Random.Range(0, radius);
        var yawnAngle = UnityEngine.Random.Range(0f, 360f);
        return new Vector3(r * Mathf.Cos(yawnAngle), r * Mathf.Sin(yawnAngle)) + center;
    }

    public static float AngleToRadians(this float angle)
    {
        return angle * Mathf.PI / 180;
    }

    public static float RadiansToAngle(this float radian)
    {
        return radian * 180 / Mathf.PI;
    }

    public static float CalculateAngle(Vector3 from, Vector3 to)
    {
        var vector = to - from;
        // Returns the z Euler angle of the turn from up to the vector, in the range 0 to 360; a
        // vector pointing along negative x gives 90.
        return Quaternion.FromToRotation(Vector3.up, vector).eulerAngles.z;
    }
    
    public static float ConvertToPositiveAngle(float angle)
    {
        var result = angle % 360;
        // C# % keeps the sign of the dividend, so -30 % 360 is -30, which becomes 330; 720 becomes
        // 0.
        return result >= 0 ? result : result + 360.0f;
    }

    public static float ConvertToPositiveAngle(float angle, float totalAngle)
    {
        var result = angle % totalAngle;
        return result >= 0 ? result : result + totalAngle;
    }
    
    public static int DirectionChase(float self, float target)
    {
        self = ConvertToPositiveAngle(self);
        target = ConvertToPositiveAngle(target);
        // Returns 1 when target lies within the half-turn of increasing angle from self, using
        // strict bounds, and -1 otherwise. For self 10 and target 100, the target is inside (10,
        // 190), so the result is 1. For self 350 and target 20, cap is 170 and 20 is not in (170,
        // 350), so the result is 1, turning up through 360.
        var inverted = self + 180;
        if (inverted > 360)
        {
            var cap = inverted - 360;
            if (target > cap && target < self)
            {
                return -1;
            }
            return 1;
        }
        else
        {
            if(target > self && target < inverted)
            {
                return 1;
            }
            return -1;
        }
    }

    public static float Slope(Vector2 a, Vector2 b)
    {
        var divider = b.x - a.x;
        // A zero x difference becomes 0.001, so a vertical pair gives a large finite slope: (0,0)
        // to (0,2) gives 2000.
        divider = (divider == 0 ? 0.001f : divider);
        return (b.y - a.y) / divider;
    }

}
