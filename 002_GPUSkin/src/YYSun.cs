/*
 * Keeps a sun mesh, an optional Light and a day–night profile in step every frame. Awake caches
 * the MeshFilter and then runs the same OnUpdate that Update runs each frame. OnUpdate makes sure
 * a sphere mesh exists and tries to fetch the Light. When Auto is on, it copies the inspector hour
 * into the profile and refreshes the profile. It then has the profile place the sky sphere around
 * the main camera, shifted by the sun offset.
 */
using System;
using UnityEngine;


/// <summary>
/// Holds solar position and day-timing values as plain fields; nothing here fills them in, and the
/// two unit vectors start as zero vectors until they are assigned.
/// </summary>
public class SunInfo {
    public DateTime DateTime;
    public double Latitude;
    public double Longitude;
    public double AxisTilt;
    public Vector3 UnitVectorUp = Vector3.zero;
    public Vector3 UnitVectorDown = Vector3.zero;
    public TimeSpan Dawn;
    public TimeSpan SunRise;
    public TimeSpan SunSet;
    public TimeSpan Dusk;
    public double JulianDays;
    public double Declination;
    public double RightAscension;
    public double Azimuth;
    public double Altitude;
    public double SolarMeanAnomaly;
    public double EclipticLongitude;
    public double SiderealTime;
}

/// <summary>
/// 自定义的太阳
/// </summary>
[RequireComponent(typeof(MeshFilter), typeof(MeshRenderer))]
public class YYSunObject : YYCelestialObject {
    /// <summary>
    /// 手动控制一天中时间
    /// </summary>
    public bool Auto = true;
    /// <summary>
    /// 一天中的时刻
    /// </summary>
    [Range(0, 24)]
    public float hour = 12;

    /// <summary>
    ///匹配日落的旋转
    /// </summary>
    public float RotateYDegrees;
    ///<summary>
    ///create mesh and renderer for the sun
    ///</summary>
    public MeshFilter meshFilter { get; private set; }
    /// <summary>
    /// 日光的颜色
    /// </summary>
    public Color TintColor = Color.white;
    /// <summary>
    /// 日光强度
    /// </summary>
    public float TintIntensity = 1f;
    /// <summary>
    /// 自定义的材质
    /// </summary>
    public Material material;
     /// <summary>
     /// 太阳偏移控制
     /// </summary>
    public Vector3 sunOffetControl = new Vector3(0,0,0);

    public YYDayNightCycleProfile dayNightProfile;
    /// <summary>
    /// 管理时序的类
    /// </summary>
    public float TimeOfDay { get => dayNightProfile.TimeOfDay; set => dayNightProfile.TimeOfDay = value; }


    public Light light;

    /// <summary>
    /// meshFilter is cached before the first OnUpdate because OnUpdate reads meshFilter.sharedMesh
    /// without checking for null.
    /// </summary>
    private void Awake () {
        this.meshFilter = GetComponent<MeshFilter> ();
        OnUpdate ();
    }

    private void Update () {
        OnUpdate ();
    }

    private void OnUpdate () {
        // A sphere mesh is built only when none is assigned, so later frames reuse the same mesh.
        if (meshFilter.sharedMesh == null) {
            meshFilter.sharedMesh = YYCreateMesh.Create ("Sun", 1, UVMode.Sphere);
        }
        // The lookup is retried every frame while no Light is found, so a Light added later is
        // still picked up.
        if (light == null) {
            light = GetComponent<Light> ();
        }

        // With Auto on, the hour field replaces the profile's time every frame, in seconds: hour
        // 12 gives 12 × 60 × 60 = 43200. With Auto off, the profile keeps its own time.
        if (Auto && dayNightProfile != null) {
            TimeOfDay = hour * 60 * 60;
            dayNightProfile.UpdateFromProfile (true);
        }

        // Camera.main only finds a camera tagged MainCamera, so without one the sky sphere is not
        // repositioned.
        if (dayNightProfile != null && Camera.main != null) {
            dayNightProfile.SetSkySphereScalesAndPositions (Camera.main, sunOffetControl);
        }
    }
}
