/*
 * Math helpers, including a quadratic Bezier and an endless generator that threads a smooth curve
 * through random points as game time passes; Random1D exposes one coordinate of that curve.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public static class Lib
{
    public delegate Vector2 RandomPoint();

    public static float Distance(float x, float y) => Mathf.Sqrt(Mathf.Pow(x, 2) + Mathf.Pow(y, 2));

    public static Vector2 Bezier(Vector2 P0, Vector2 P1, Vector2 P2, float time)
    {
        float t = 1 - time;
        // Quadratic Bezier: time 0 gives P0, 1 gives P2, and 0.5 gives 0.25*P0 + 0.5*P1 + 0.25*P2.
        return Mathf.Pow(t, 2) * P0 + 2 * t * time * P1 + Mathf.Pow(time, 2) * P2;
    }

    public static IEnumerator<Vector2> BezierInterpolation(RandomPoint pointGenerator, float speed)
    {
        int pointNumber = 0;
        List<Vector2> points = new List<Vector2>();
        float initialTime = Time.time;

        while (true)
        {
            points.Add(pointGenerator.Invoke());
            if (points.Count >= 4)
            {
                points.RemoveAt(0);
                float t = (Time.time - initialTime) / speed;
                // Each segment runs from the midpoint of points 0 and 1 to the midpoint of 1 and 2
                // with point 1 as control, so segments join smoothly; speed is seconds per
                // segment, and the loop yields until that segment's time is used up.
                for (; t < pointNumber + 1; t = (Time.time - initialTime) / speed)
                    yield return Bezier((points[0] + points[1]) / 2, points[1], (points[1] + points[2]) / 2, t - pointNumber);
                pointNumber++;
            }
        }
    }

    public static IEnumerator<float> Random1D(float min, float max, float speed)
    {
        var curve = BezierInterpolation(() => new Vector2(UnityEngine.Random.Range(min, max), UnityEngine.Random.Range(min, max)), speed);
        while (true)
        {
            curve.MoveNext();
            yield return curve.Current.y;
        }
    }
}
