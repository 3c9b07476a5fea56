/*
 * Holds a 2D position and a flag; the flag stays false until the virtual SetPosition stores a
 * position.
 */
using UnityEngine;

public class PoissonDiskSamplingPositionData 
{
    public bool enable;
    public Vector2 position;


    public PoissonDiskSamplingPositionData() 
    {
        enable = false;
        position = Vector2.zero;
    }

    public virtual void SetPosition(Vector2 pos) 
    {
        enable = true;
        position = pos;
    }
}
