/*
 * A serializable quality limit per named feature, plus flag and scale enums for rendering
 * settings.
 */
using System;
using UnityEngine.Rendering;
using SrpEngine;

[Serializable]
public struct FeaturesQualityItem
{
    public string name;
    public SRPQualityLevel limitLevel;
}


/// <summary>
/// The flags combine by bitwise OR: Opaque | Transparent is 5.
/// </summary>
[Flags]
public enum ReflectionDrawTag
{
    Opaque = 0x1,
    Skybox = 0x2,
    Transparent = 0x4,
}

/// <summary>
/// Each value is the divisor its name implies, for example HalfResolution = 2, and Disabled is 0.
/// </summary>
public enum RTScale
{
    Disabled = 0,
    FullResolution = 1,
    HalfResolution = 2,
    QuarterResolution = 4,
    EighthResolution = 8,
    SixteenthResolution = 16
}
