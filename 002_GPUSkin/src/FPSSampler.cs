/*
 * Samples the frame rate over SamplePeriod seconds; when a period's mean frame time is above
 * ThresholdDeltaTime (frames too slow), FPSEvent hears that period's frames per second.
 */
using System;
using UnityEngine;

public class FPSSampler : MonoBehaviour
{
    public float SamplePeriod = 1f;
    public float ThresholdDeltaTime = 1f / 20f;
    public event Action<int> FPSEvent;

    float elapsed;
    int frames;

    void Update()
    {
        elapsed += Time.unscaledDeltaTime;
        frames++;
        if (elapsed < SamplePeriod) return;
        float mean = elapsed / frames;
        int fps = Mathf.RoundToInt(frames / elapsed);
        elapsed = 0f;
        frames = 0;
        if (mean > ThresholdDeltaTime) FPSEvent?.Invoke(fps);
    }
}
