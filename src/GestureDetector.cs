/*
 * Recognizes a drawn gesture by turning its screen points into a short list of stroke-direction
 * codes and matching that list against stored shape patterns with the same point count. Points are
 * first thinned by PointFilterAsLine, which drops points on near-straight runs, and
 * PointFilterByDistance, which drops points too close to the last kept one; GeneratePattern then
 * codes each remaining segment with StrokeIdentify. StartAnalyze runs GestureRecognize on a worker
 * thread, the result is handed over under resultLock, and Update on the main thread clears
 * isAnalyzing and raises OnGestureRecognizeEnd. Init, called from OnEnable, scales the thresholds
 * to the screen and builds the pattern map recognition reads.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Threading;

/// <summary>
/// This class detect the assigned path when user defined the shape by path.
/// </summary>
public class GestureDetector : CalviNor.Singleton<GestureDetector>
{
    /// <summary>
    /// Loaded from Resources on first access and cached in a static field for all later calls.
    /// </summary>
    static SpriteReference sprites;
    public static SpriteReference Sprites
    {
        get
        {
            if (sprites == null)
                sprites = Resources.Load<SpriteReference>("ImageDic/GestureImages");
            return sprites;
        }
    }

    protected bool isInited = false;

    public delegate void GestureRecognizeEvent(GestureShape result);
    public static event GestureRecognizeEvent OnGestureRecognizeEnd;

    public const float MaxDetectionTime = 3f;
    public const float MinDetectionTime = .5f;

    protected bool isAnalyzing = false;
    protected bool isAnalyzeCompleted = false;
    protected GestureShape returnedResult = GestureShape.None;
    private readonly object resultLock = new object();

    /// <summary>
    /// Base thresholds in pixels at a screen height of unityHeight; Init rescales filterDistance
    /// and closurePointDistanceOffset to the real screen.
    /// </summary>
    protected const float baseFilterDistance = 25f;
    protected float filterDistance = baseFilterDistance;
    /// <summary>
    /// Angle in degrees at or above which a middle point counts as lying on a straight line and is
    /// dropped.
    /// </summary>
    protected float filterAngle = 150f;
    protected int minPointCount = 3;
    /// <summary>
    /// A best match must reach this fraction of equal stroke codes to be accepted.
    /// </summary>
    protected float minSimilarity = .75f;

    protected const float baseClosurePointDistanceOffset = 100f;
    protected float closurePointDistanceOffset = baseClosurePointDistanceOffset;

    /// <summary>
    /// Ratio limit for StrokeIdentify: a segment counts as purely horizontal or vertical when its
    /// minor-over-major component ratio is at most this.
    /// </summary>
    private float magicAngleNumber = 0.0875f;

    protected const float unityHeight = 703f;

    void OnEnable()
    {
        Init();
    }

    public void Init()
    {
        if (!isInited)
        {
            // E.g. a 1406-pixel-high screen gives a factor of 2, so filterDistance becomes 50 and
            // closurePointDistanceOffset 200.
            float pixelToUnity = Screen.height / unityHeight;
            filterDistance = baseFilterDistance * pixelToUnity;
            closurePointDistanceOffset = baseClosurePointDistanceOffset * pixelToUnity;

            DataCenter.GeneratePatternMap();
            isInited = true;
        }
    }

    /// <summary>
    /// Gestures the recognize.
    /// </summary>
    /// <returns>The recognize.</returns>
    /// <param name="points">Points.</param>
    public GestureShape GestureRecognize(List<Vector3> points)
    {
        // Fewer than minPointCount points, or a filtered count with no stored shapes, yields None.
        if (points.Count >= minPointCount)
        {
            List<Vector3> samplePoint = DefaultPointFilter(points);
            if (samplePoint.Count >= minPointCount && DataCenter.PatternMapDic.ContainsKey(samplePoint.Count))
            {
                List<Shape> allTypeShapes = DataCenter.PatternMapDic[samplePoint.Count];
                List<int> samplePattern = GeneratePattern(samplePoint);

                float bestSimilarity = 0f;
                // Starting from the first shape keeps matchingShape non-null for the log even when
                // no similarity beats zero.
                Shape matchingShape = allTypeShapes[0];

                foreach (Shape shape in allTypeShapes)
                {
                    float similarity = 0f;
                    if (shape.Closure)
                    {
                        // A closed shape is only considered when the path ends within
                        // closurePointDistanceOffset of where it started.
                        if (Vector3.Distance(samplePoint[0], samplePoint[samplePoint.Count - 1]) > closurePointDistanceOffset)
                            continue;

                        // The sample is compared against every rotation of the cycle pattern, then
                        // again in its Reverse form, so a closed shape may start at any point of
                        // its cycle.
                        similarity = ClosurePatternCompare(shape.CyclePattern, samplePattern);
                        if (similarity >= 1f)
                        {
                            return shape.ShapePattern;
                        }
                        similarity = Mathf.Max(similarity, ClosurePatternCompare(shape.CyclePattern, Reverse(samplePattern)));
                        if (similarity >= 1f)
                        {
                            return shape.ShapePattern;
                        }
                    }
                    else
                    {
                        similarity = PatternCompare(shape.Pattern, samplePattern);
                        if (similarity >= 1f)
                        {
                            return shape.ShapePattern;
                        }
                    }

                    // Only a strictly greater score replaces the best, so on ties the earlier
                    // shape in the list wins.
                    if (similarity > bestSimilarity)
                    {
                        bestSimilarity = similarity;
                        matchingShape = shape;
                    }
                }

                Debug.Log("Best Similarity: " + bestSimilarity + " as " + matchingShape.ShapePattern.ToString());
                if (bestSimilarity >= minSimilarity)
                {
                    return matchingShape.ShapePattern;
                }
            }
        }

        return GestureShape.None;
    }

    /// <summary>
    /// Closures the pattern compare.
    /// </summary>
    /// <returns>The pattern compare.</returns>
    /// <param name="cyclePattern">Cycle pattern.</param>
    /// <param name="sample">Sample.</param>
    public float ClosurePatternCompare(List<int> cyclePattern, List<int> sample)
    {
        // Example: Pattern [1,3,5] gives cycle [1,3,5,1,3]; sample [3,5,1] mismatches at offset 0
        // but matches all three codes at offset 1 and returns 1. The cycle is 2n-1 long, so j+i up
        // to 2n-2 stays in range when the sample has the pattern's length n. Otherwise the best
        // count over all offsets is divided by the sample length.
        int highestCountInSet = 0;
        int sampleLength = sample.Count;

        for (int i = 0; i < sampleLength; i += 1)
        {
            int countInThisSet = 0;
            for (int j = 0; j < sampleLength; j++)
            {
                if (sample[j] == cyclePattern[j + i])
                    countInThisSet++;
                if (countInThisSet >= sampleLength)
                    return 1f;
                highestCountInSet = Mathf.Max(highestCountInSet, countInThisSet);
            }
        }

        return highestCountInSet / (float)sampleLength;
    }

    /// <summary>
    /// Patterns the compare.
    /// </summary>
    /// <returns>The compare.</returns>
    /// <param name="pattern">Pattern.</param>
    /// <param name="sample">Sample.</param>
    public float PatternCompare(List<int> pattern, List<int> sample)
    {
        // Position-by-position match rate over the pattern's length; e.g. [0,2,4] against [0,2,5]
        // scores 2/3, under minSimilarity. The sample must be at least as long as the pattern.
        int count = 0;
        for (int i = 0; i < pattern.Count; i++)
        {
            if (pattern[i] == sample[i])
                count++;
        }
        return count / (float)pattern.Count;
    }

    /// <summary>
    /// Generates the pattern.
    /// </summary>
    /// <returns>The pattern.</returns>
    /// <param name="samples">Samples.</param>
	public List<int> GeneratePattern(List<Vector3> samples)
    {
        // N points give N-1 codes, one per consecutive pair, as StrokeIdentify's enum values cast
        // to int.
        List<int> answer = new List<int>();
        for (int i = 1; i < samples.Count; i++)
            answer.Add((int)StrokeIdentify(samples[i - 1], samples[i]));
        return answer;
    }

    /// <summary>
    /// Identifies the stroke direction from one point to the next.
    /// </summary>
    /// <returns>The stroke direction.</returns>
    /// <param name="a">Start point.</param>
    /// <param name="b">End point.</param>
    protected GestureStroke StrokeIdentify(Vector3 a, Vector3 b)
    {
        // Each quadrant first checks for a near-horizontal segment, then a near-vertical one, else
        // returns the diagonal; e.g. (10,0.5) gives 0.05 and Right, (10,5) gives 0.5 and 2 and
        // RightUp. Zero x makes y/x infinite in float math, so a vertical segment falls through to
        // Up or Down, and y of exactly 0 takes the upper branch.
        Vector3 difference = b - a;
        if (difference.y >= 0)
        {
            if (difference.x >= 0)
            {
                if (Mathf.Abs(difference.y / difference.x) <= magicAngleNumber)
                    return GestureStroke.Right;
                if (Mathf.Abs(difference.x / difference.y) <= magicAngleNumber)
                    return GestureStroke.Up;

                return GestureStroke.RightUp;
            }

            if (Mathf.Abs(difference.y / difference.x) <= magicAngleNumber)
                return GestureStroke.Left;
            if (Mathf.Abs(difference.x / difference.y) <= magicAngleNumber)
                return GestureStroke.Up;

            return GestureStroke.LeftUp;
        }

        if (difference.x >= 0)
        {
            if (Mathf.Abs(difference.y / difference.x) <= magicAngleNumber)
                return GestureStroke.Right;
            if (Mathf.Abs(difference.x / difference.y) <= magicAngleNumber)
                return GestureStroke.Down;

            return GestureStroke.RightDown;
        }
        if (Mathf.Abs(difference.y / difference.x) <= magicAngleNumber)
            return GestureStroke.Left;
        if (Mathf.Abs(difference.x / difference.y) <= magicAngleNumber)
            return GestureStroke.Down;

        return GestureStroke.LeftDown;
    }

    public List<Vector3> DefaultPointFilter(List<Vector3> points)
    {
        // Line filtering runs before distance filtering, both with this instance's thresholds.
        return PointFilterByDistance(PointFilterAsLine(points), filterDistance);
    }

    public List<Vector3> PointFilterAsLine(List<Vector3> points)
    {
        // The first and last points are always kept. Each middle point is measured against the
        // last kept point and the next raw point; 180 degrees means the three are collinear, so
        // angles at or above filterAngle drop the middle point and lineA stays put.
        List<Vector3> filteredPoint = new List<Vector3>();
        int samplePointCount = points.Count;
        filteredPoint.Add(points[0]);
        Vector3 lineA = points[0];
        for (int i = 2; i < samplePointCount; i += 1)
        {
            Vector3 lineB = points[i - 1];
            float angle = Vector3.Angle(lineB - lineA, lineB - points[i]);
            if (angle >= filterAngle)
            {
                continue;
            }
            filteredPoint.Add(lineB);
            lineA = lineB;
        }
        filteredPoint.Add(points[samplePointCount - 1]);
        return filteredPoint;
    }

    public List<Vector3> PointFilterByDistance(List<Vector3> points, float distance)
    {
        // Keeps a point only when it is at least distance from the last kept point; the first
        // point is always kept, but the final raw point can be dropped.
        List<Vector3> filteredPoint = new List<Vector3>();
        filteredPoint.Add(points[0]);
        Vector3 lineA = points[0];
        for (int i = 1; i < points.Count; i += 1)
        {
            if (Vector3.Distance(lineA, points[i]) >= distance)
            {
                filteredPoint.Add(points[i]);
                lineA = points[i];
            }
        }

        return filteredPoint;
    }

    public List<int> Reverse(List<int> pattern)
    {
        // Walks the list backwards and maps each code d to (d+4)%8, e.g. [1,6] becomes [2,5].
        List<int> returnPattern = new List<int>();
        for (int i = pattern.Count - 1; i >= 0; i -= 1)
            returnPattern.Add((pattern[i] + 4) % 8);
        return returnPattern;
    }

    public void StartAnalyze(List<Vector3> points)
    {
        // A call while an analysis is running is ignored; isAnalyzing is cleared only by Update
        // after the result is delivered.
        if (!isAnalyzing)
        {
            isAnalyzing = true;
            Thread thread = new Thread(new ParameterizedThreadStart(ThreadGestureRecognize));
            // The worker reads the same list object the caller passed in.
            thread.Start(points);
        }
    }

    protected void ThreadGestureRecognize(object points)
    {
        List<Vector3> pointList = (List<Vector3>)points;
        GestureShape result = GestureRecognize(pointList);
        // Result and completion flag are written together under the lock so Update never sees the
        // flag without the matching result.
        lock (resultLock)
        {
            returnedResult = result;
            isAnalyzeCompleted = true;
        }
    }

    public void OnAnalyzeCompleted()
    {
        // With no subscribers the result is dropped without logging.
        if (OnGestureRecognizeEnd != null)
        {
            Debug.Log("[GestureDetector] " + returnedResult.ToString());
            OnGestureRecognizeEnd(returnedResult);
        }
    }

    void Update()
    {
        bool completed;
        // Reading and clearing the flag in one locked step delivers each result once.
        lock (resultLock)
        {
            completed = isAnalyzeCompleted;
            isAnalyzeCompleted = false;
        }
        if(completed)
        {
            // isAnalyzing is reset before raising the event, so a handler can start a new analysis
            // right away.
            isAnalyzing = false;
            OnAnalyzeCompleted();
        }
    }
}
