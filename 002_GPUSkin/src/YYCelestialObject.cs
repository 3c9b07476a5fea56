/*
 * A sky light source (the sun) with the values LightManager uploads for it: shaft and horizon
 * multipliers, light power, and the viewport position it writes back each frame.
 */
using UnityEngine;

public class YYCelestialObject : MonoBehaviour
{
    public bool IsSun = true;
    /// <summary>
    /// 光锥强度
    /// </summary>
    public float ShaftMultiplier = 1f;
    /// <summary>
    /// x: 倍数, y: 最大增量, z: 指数
    /// </summary>
    public Vector3 HorizonMultiplier = new Vector3(2f, 0.5f, 4f);
    public float LightPower = 1f;
    public float LightMultiplier = 1f;

    public Light Light => GetComponent<Light>();

    public Vector4 ViewportPosition { get; set; }
}
