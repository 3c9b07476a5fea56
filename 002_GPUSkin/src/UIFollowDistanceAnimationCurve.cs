/*
 * Asset wrapping a single curve that by default goes from 1 at time 0 to 0 at time 1, exposed
 * read-only.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "AnimationCurve", menuName = "UIFollow/AnimationCurve")]
public class UIFollowDistanceAnimationCurve : ScriptableObject
{
    [SerializeField]
    private AnimationCurve curve = new AnimationCurve(new Keyframe(0, 1), new Keyframe(1, 0));

    public AnimationCurve Curve => curve;
}
