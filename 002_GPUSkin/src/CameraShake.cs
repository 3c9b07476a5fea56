/*
 * Shakes the camera it sits on (the first one awake becomes the static instance the static calls use).
 * Each shake swings the local position along shakeAmount and the local rotation along rotationAmount
 * (degrees) in a sine at speed (radians per second) for numberOfShakes swings; the swing is distance
 * wide and each following one (1 - decay) times the one before (times Time.timeScale with
 * multiplyByTimeScale). Shakes add up; when the last ends the camera is back where it was and the
 * shake's callback runs. CancelShake stops them at once, or fades them out over a time, without callbacks.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CameraShake : MonoBehaviour
{
    public static CameraShake instance;

    public int numberOfShakes = 2;
    public float distance = 0.1f;
    public float speed = 50f;
    public float decay = 0.2f;

    class State
    {
        public int count;
        public Vector3 amount, rotation;
        public float distance, speed, decay, phase, fade = -1f, fadeLeft;
        public bool byTimeScale;
        public Action done;
    }

    readonly List<State> shakes = new List<State>();
    Vector3 lastPosition;
    Quaternion lastRotation = Quaternion.identity;

    void Awake()
    {
        if (instance == null) instance = this;
    }

    void OnDestroy()
    {
        if (instance == this) instance = null;
    }

    // With the instance's own numberOfShakes, distance, speed and decay.
    public static void Shake() => Shake(null);
    public static void Shake(Action callback)
    {
        if (instance != null) Shake(instance.numberOfShakes, Vector3.one, Vector3.one, instance.distance, instance.speed, instance.decay, 1f, true, callback);
    }

    // guiShakeModifier scales the shake of GUI drawn by this camera; there is none here.
    public static void Shake(int numberOfShakes, Vector3 shakeAmount, Vector3 rotationAmount, float distance, float speed, float decay, float guiShakeModifier, bool multiplyByTimeScale) =>
        Shake(numberOfShakes, shakeAmount, rotationAmount, distance, speed, decay, guiShakeModifier, multiplyByTimeScale, null);
    public static void Shake(int numberOfShakes, Vector3 shakeAmount, Vector3 rotationAmount, float distance, float speed, float decay, float guiShakeModifier, bool multiplyByTimeScale, Action callback)
    {
        if (instance == null) return;
        instance.shakes.Add(new State { count = numberOfShakes, amount = shakeAmount, rotation = rotationAmount, distance = distance, speed = speed, decay = decay, byTimeScale = multiplyByTimeScale, done = callback });
    }

    public static void CancelShake()
    {
        if (instance == null) return;
        instance.shakes.Clear();
        instance.Restore();
    }

    public static void CancelShake(float time)
    {
        if (instance == null) return;
        if (time <= 0f) { CancelShake(); return; }
        foreach (var s in instance.shakes) s.fade = s.fadeLeft = time;
    }

    void Restore()
    {
        transform.localPosition -= lastPosition;
        transform.localRotation = transform.localRotation * Quaternion.Inverse(lastRotation);
        lastPosition = Vector3.zero;
        lastRotation = Quaternion.identity;
    }

    void LateUpdate()
    {
        if (shakes.Count == 0) return;
        Restore();
        Vector3 position = Vector3.zero, euler = Vector3.zero;
        Action finished = null;
        foreach (var s in shakes.ToArray())
        {
            s.phase += s.speed * Time.deltaTime;
            int swing = (int)(s.phase / (2f * Mathf.PI));
            if (s.fade > 0f) s.fadeLeft -= Time.deltaTime;
            if (swing >= s.count || (s.fade > 0f && s.fadeLeft <= 0f))
            {
                shakes.Remove(s);
                if (s.fade <= 0f) finished += s.done;
                continue;
            }
            float size = s.distance * Mathf.Pow(1f - s.decay, swing) * Mathf.Sin(s.phase) * (s.byTimeScale ? Time.timeScale : 1f) * (s.fade > 0f ? s.fadeLeft / s.fade : 1f);
            position += s.amount * size;
            euler += s.rotation * size;
        }
        lastPosition = position;
        lastRotation = Quaternion.Euler(euler);
        transform.localPosition += lastPosition;
        transform.localRotation = transform.localRotation * lastRotation;
        finished?.Invoke();
    }
}
