/*
 * Timeline trigger that holds camera shake settings: a duration, a per-axis intensity and a damper
 * curve. These are editable in the Inspector and exposed through read-only properties. When the
 * event fires, the trigger checks that the main camera exists and is active and enabled.
 */
using System;
using UnityEngine;

[Serializable]
public sealed class ActorTriggerCameraShake : ActorTriggerBase
{
    [SerializeField,Tooltip("The camera shake duration.")]
    float duration = 0.25f;
    [SerializeField,Tooltip("The camera shake intensity.")]
    Vector3 intensity = new Vector3(0,0.25f,0.25f);
    [SerializeField, Tooltip("The damper for this shake.")]
    AnimationCurve damper = AnimationCurve.Linear(0, 1, 1, 0);

    public float Duration { get => duration; }
    public Vector3 Intensity { get => intensity; }
    public AnimationCurve Damper { get => damper; }

    protected override void OnEventTriggered(Transform source, Transform target, AnimatorStateInfo stateInfo)
    {
        if (Camera.main != null && Camera.main.isActiveAndEnabled)
        {
            
        }
    }
}
