/*
 * Floats each object around its starting local position, along x or y, by distance times a shared
 * value in -1..1. One looping tween drives the static floatValue, so all instances move in step.
 * The first enabled instance starts that tween. behaviourCount counts enabled instances.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
public class FloatTween : MonoBehaviour
{
    public float distance = 10f;
    private static float floatValue = 0;
    private static int behaviourCount = 0;
    private static Tween floatTween;
    Vector3 originalPos;
    public bool is_hor = false;

    void Start()
    {
        originalPos = this.transform.localPosition;
    }

    public static int speed = 1;
    public static void SetSpeed(int newSpeed)
    {
        speed = newSpeed;
    }

    void OnEnable()
    {
        if (behaviourCount == 0)
        {
            if (speed == 0)
            {
                speed = 1;
            }
            // One sweep from -1 to 1 takes 1/speed seconds, then reverses forever. Example: speed
            // 2 gives 0.5 s each way.
            floatTween = DOTween.To( x => { floatValue = x; }, -1, 1, 1f / speed).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.Linear);
        }
        behaviourCount = behaviourCount + 1;
    }

    void OnDisable()
    {
        behaviourCount = behaviourCount - 1;
        if (behaviourCount == 0 && floatTween != null)
        {
            floatTween.Kill();
            floatTween = null;
        }
    }

    void Update()
    {
        if (is_hor)
        {
            this.transform.localPosition = new Vector3(originalPos.x + floatValue * distance, originalPos.y, originalPos.z);
        }
        else
        {
            this.transform.localPosition = new Vector3(originalPos.x, originalPos.y + floatValue * distance, originalPos.z);
        }
    }
}
