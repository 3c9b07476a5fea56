/*
 * UV projection modes, valued 0 to 7 in declared order.
 */
using UnityEngine;

public enum UVMode
{
    Sphere,
    Panorama,
    PanoramaMirrorDown,
    Dome,
    DomeMirrorDown,
    DomeDouble,
    FishEyeMirrored,
    FishEye360
}
