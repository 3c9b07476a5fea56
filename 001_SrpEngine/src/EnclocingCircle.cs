/*
 * Finds the smallest circle that holds every point in a list by brute force. It tries each pair as
 * a diameter, then the circumcircle of each triple computed in the XZ plane, and keeps the
 * smallest candidate that contains all points. Containment checks use full 3D distance.
 */
using UnityEngine;
using System.Collections.Generic;
using Unity.Mathematics;

public class EnclocingCircle
{
    /// <summary>
    /// The constructor pads the radius by 0.1, so points on the exact boundary still pass IsInside.
    /// </summary>
    public struct Circle
    {
        public float3 center;
        public float radius;
        public Circle(float3 center ,float radius)
        {
            this.center = center;
            this.radius = radius+0.1f;
        }
    }

    /// <summary>
    /// Computes the circumcenter of the origin, (bx,by) and (cx,cy) and returns it as X/Z. For
    /// b=(2,0) and c=(0,2): B=4, C=4, D=4, giving (1,0,1). Collinear points make D zero.
    /// </summary>
    float3 GetCircleCenter(float bx, float by, float cx, float cy) 
    {
        float B = bx * bx + by * by;
        float C = cx * cx + cy * cy;
        float D = bx * cy - by * cx;
        return new float3((cy * B - by * C) / (2 * D), 0, (bx * C - cx * B) / (2 * D));
    }
     
    Circle CalcCircle(float3 pt1,float3 pt2,float3 pt3)
    {
        // Shifts the points so pt1 is the origin, then shifts the center back; the center takes
        // pt1's Y.
        var center = GetCircleCenter(pt2.x - pt1.x, pt2.z - pt1.z, pt3.x - pt1.x, pt3.z - pt1.z);
        center += pt1;

        var circle = new Circle(center, math.distance(center ,pt1));
        return circle;
    }

    Circle CalcCircle(float3 pt1,float3 pt2)
    {
        var center = (pt1 + pt2)/2;
        var radius = math.distance(pt1 ,pt2)/2;

        var circle = new Circle(center, radius);
        return circle;
    }

    bool IsInside(Circle circle,float3 point)
    {
        var dist = math.distance(circle.center ,point);
        return dist <= circle.radius;
    }

    bool isValidCircle(Circle circle , List<float3> points)
    {
        foreach (var pt in points)
        {
            if (!IsInside(circle ,pt))
                return false;
        }
        return true;
    }

    /// <summary>
    /// An empty list returns the unpadded default circle with radius float.MaxValue. A triple only
    /// replaces a strictly smaller pair circle, and collinear triples give non-finite radii that
    /// fail the &lt; test.
    /// </summary>
    public Circle GetEnclosingCircle(List<float3> points)
    {
        Circle min_circle = new Circle();
        min_circle.radius = float.MaxValue;
        int point_count = points.Count;
        if (point_count == 1)
            return new Circle(points[0], 0);
        for (int i = 0; i < point_count; i++)
        {
            for (int j = i + 1; j < point_count; j++)
            {
                var circle = CalcCircle(points[i] ,points[j]);
                if(circle.radius < min_circle.radius && isValidCircle(circle , points))
                {
                    min_circle = circle;
                }
            }
        }

        for (int i = 0; i < point_count; i++)
        {
            for (int j = i + 1; j < point_count; j++)
            {
                for (int k = j + 1; k < point_count; k++)
                {
                    var circle = CalcCircle(points[i], points[j] , points[k]);
                    if (circle.radius < min_circle.radius && isValidCircle(circle, points))
                    {
                        min_circle = circle;
                    }
                }
            }
        }

        return min_circle;
    }


}
