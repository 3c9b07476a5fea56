/*
 * Drives a spotlight shader on the Image's material. After waitTime it shrinks the radius from 2
 * toward the smallest value that still covers uiRect, and it re-centres the shader on uiRect every
 * frame so the spotlight follows the control. DoChangeEffect starts the effect. If DoChangeEffect
 * runs before Start has found the material, isPlay remembers the request and Start launches it.
 * Centres and radius are fractions of rootRect.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using DG.Tweening;

public class GuideMask : MonoBehaviour
{
    public static GuideMask Instance;
    Material ma;
    private static float radius = 2f;
    public  float ChangeSpeed = 1.0f;
    public float waitTime = 0.8f;
    public float Acceleration;
    public RectTransform uiRect;
    public Camera cam;
    public RectTransform rootRect;
    /// <summary>
    /// Holds the next radius. It is compared with min_radius to decide when to slow down.
    /// </summary>
    float count = 0;
    bool isPlay = false;

    void Awake()
    {
        Instance = this;
    }
    void Start()
    {
        if (ma == null)
        {
            Image img = GetComponent<Image>();
            if (img)
            {
                ma = img.material;
            }
            if (ma == null)
            {
                Debug.LogError("Can not find GuideMaskShader!");
                return;
            }

            if (isPlay)
            {
                isPlay = false;
                StartCoroutine(ChangeEffect());
            }
        }
    }

    void Update()
    {

    }
    public void DoChangeEffect()
    {
        if (ma == null)
        {
            isPlay = true;
        }
        else
        {
            StartCoroutine(ChangeEffect());
        }

    }

    protected void OnRenderImage(RenderTexture source, RenderTexture destination)
    {
        Graphics.Blit(source, destination, ma);
    }

    IEnumerator ChangeEffect()
    {
        if (rootRect != null && uiRect != null && cam != null)
        {
            ma.SetFloat("_Radius", radius);
            ma.SetFloat("_Center_X", 0.5f);
            ma.SetFloat("_Center_Y", 0.5f);
            ma.SetFloat("_Center_XR", 0.5f);
            ma.SetFloat("_Center_YR", 0.5f);
            // pro is rootRect's aspect ratio. It converts a short side measured in height units
            // into width units, and the reverse.
            float pro = rootRect.rect.width / rootRect.rect.height;
            yield return new WaitForSecondsRealtime(waitTime);
            float addDis = ChangeSpeed;
            float ui_w = uiRect.rect.width / rootRect.rect.width;
            float ui_h = uiRect.rect.height / rootRect.rect.height;
            float min_radius = 0.1f;
            if (uiRect.rect.width > uiRect.rect.height)
            {
                // Example for a wide target with ui_w 0.4 and ui_h 0.2: sqrt(0.02) + sqrt(0.16 -
                // 0.08 + 0.02) ≈ 0.141 + 0.316 = 0.457.
                min_radius = Mathf.Sqrt(0.5f * ui_h * ui_h) + Mathf.Sqrt(ui_w * ui_w - ui_w * ui_h + 0.5f * ui_h * ui_h);
            }
            else
            {
                min_radius = Mathf.Sqrt(0.5f * ui_w * ui_w) + Mathf.Sqrt(ui_h * ui_h - ui_h * ui_w + 0.5f * ui_w * ui_w);
            }
            Vector3 pos;
            Vector2 pos2;
            float xPos = 0;
            float yPos = 0;
            count = radius;
            while (ma.GetFloat("_Radius") > min_radius)
            {
                // The position is recomputed every frame, so a moving target is followed.
                pos = cam.WorldToScreenPoint(uiRect.position);
                RectTransformUtility.ScreenPointToLocalPointInRectangle(rootRect, pos, cam, out pos2);

                // Moves from the pivot to the rect centre, shifts the origin to rootRect's
                // bottom-left, then normalizes. Example: pos2.x 0, pivot 0.5, root width 1000
                // gives 0.5.
                xPos = (pos2.x + (0.5f - uiRect.pivot.x) * uiRect.rect.width + rootRect.rect.width / 2) / rootRect.rect.width;
                yPos = (pos2.y + (0.5f - uiRect.pivot.y) * uiRect.rect.height + rootRect.rect.height / 2) / rootRect.rect.height;
                if (uiRect.rect.width > uiRect.rect.height)
                {
                    // Two centres lie along the long axis. Each is inset from its end by half the
                    // short side, scaled by pro into the same units.
                    ma.SetFloat("_Center_X", xPos - 0.5f * ui_w + 0.5f * ui_h / pro);
                    ma.SetFloat("_Center_Y", yPos);
                    ma.SetFloat("_Center_XR", xPos + 0.5f * ui_w - 0.5f * ui_h / pro);
                    ma.SetFloat("_Center_YR", yPos);
                }
                else
                {
                    ma.SetFloat("_Center_X", xPos);
                    ma.SetFloat("_Center_Y", yPos - 0.5f * ui_h + 0.5f * ui_w * pro);
                    ma.SetFloat("_Center_XR", xPos);
                    ma.SetFloat("_Center_YR", yPos + 0.5f * ui_h - 0.5f * ui_w * pro);
                }
                // Within 0.25 of the floor, the step speed is multiplied by Acceleration every
                // frame, and it never drops below 0.05.
                if (count - min_radius <= 0.25f)
                {
                    addDis = Mathf.Max(addDis * Acceleration, 0.05f);
                }
                // The step uses fixedDeltaTime capped at 0.03, not the frame time. Example: addDis
                // 1 and fixedDeltaTime 0.02 shrink the radius by 0.02 per frame.
                count = ma.GetFloat("_Radius") - Mathf.Min(Time.fixedDeltaTime, 0.03f) * addDis;
                   // The clamp lands exactly on min_radius, which ends the loop.
                   ma.SetFloat("_Radius", Mathf.Max(count, min_radius));
                yield return 0;
            }
        }
        else
        {
            // Without the references the mask only resets to the full starting radius.
            ma.SetFloat("_Radius", radius);
            yield return 0;
        }

        yield return 0;
    }
}
