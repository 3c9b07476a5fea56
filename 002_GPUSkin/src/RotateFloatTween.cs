/*
 * Swings every enabled object around its starting z angle in step with the others. One shared
 * looping tween exists while at least one instance is enabled. Its setter only increments a static
 * counter each time the tween updates, and each Update uses that counter to pick an angle from the
 * table.
 */
using UnityEngine;
using DG.Tweening;

public class RotateFloatTween : MonoBehaviour
{
    private static int rotateFloatValue = 0;
    private static int rotateBehaviourCount = 0;
    private static float speed = 1f;
    private static float[] rotateVal =
    {
        0f, 6.2f, 11.2f, 13.8f, 15f, 13.8f, 11.2f, 6.2f, 0f, -6.2f, -11.2f, -13.8f, -15f, -13.8f, -11.2f, -6.2f, 0f
    };
    private static int rotateTabCount = 0;

    private Vector3 originalRotate;
    private static Tween calcVal;

    void Start()
    {
        originalRotate = transform.localEulerAngles;
    }


    void OnEnable()
    {
        if (rotateBehaviourCount == 0)
        {
            calcVal = DOTween.To(x => { rotateFloatValue++; }, 0f, 1f, speed).SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo);
            rotateTabCount = rotateVal.Length;
        }
        rotateBehaviourCount++;
    }

    void OnDisable()
    {
        rotateBehaviourCount--;
        if (rotateBehaviourCount == 0)
        {
            calcVal.Kill();
            calcVal = null;
        }
    }


    void Update()
    {
        // With 17 entries, counts 0 to 33 play the swing twice and 34 to 68 hold the last angle,
        // which is the original one. Anything above 68 resets to 0, and any instance's Update may
        // do that reset for all.
        if (rotateFloatValue > (rotateTabCount * 4))
        {
            rotateFloatValue = 0;
        }
        else if (rotateFloatValue >= (rotateTabCount * 2))
        {
            return;
        }

        transform.localEulerAngles = new Vector3(originalRotate.x, originalRotate.y, originalRotate.z + rotateVal[rotateFloatValue % rotateTabCount]);
    }

}
