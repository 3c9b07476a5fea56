/*
 * Cell record for the path-finding grid; Index is row-major, so X=3, Y=2, width=10 gives 23.
 */
using UnityEngine;

public struct GridCell
{
    public int Parent;

    public short X;
    public short Y;
    public short G;
    public short H;
    public char Block;
    public char isDirty;
    public short Dir;

    public int Index(int width)
    {
        return X + Y * width;
    }
}
