/*
 * Integer grid coordinate pair with settable X and Y.
 */
using UnityEngine;

public struct GridPoint
{
    public GridPoint(int x , int y)
    {
        X = x;
        Y = y;
    }
    public int X { get; set; }
    public int Y { get; set; }
}
