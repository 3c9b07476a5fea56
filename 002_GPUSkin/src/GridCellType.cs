/*
 * Grid cell kinds, valued 0 for Obstacle through 10 for HighArea.
 */
using UnityEngine;

public enum GridCellType
{
    Obstacle,
    Way,
    Safe,
    ObstacleWay,
    Water,
    Road,
    WaterRipple,
    ClientBlock,
    Tunnel,
    Border,
    HighArea
}
