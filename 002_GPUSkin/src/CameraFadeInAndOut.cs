/*
 * A camera image effect that blits each frame through a material whose _Process value is tweened
 * from 1 down to 0 and back by TriggerFade; while idle, both the component and its camera are
 * disabled.
 */
using UnityEngine;
using DG.Tweening;

public class CameraFadeInAndOut : MonoBehaviour
{
    public Shader shader;

    [Range(0, 1)] public float fadeProcess = 1;

    public float time = 1f;
    Material mat;

    Tweener tweener;

    Camera selfCamera;

    public static CameraFadeInAndOut Instance;

    void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
        else
        {
            Debug.LogError("请不要重复实例化单例");
        }

        selfCamera = GetComponent<Camera>();

        // Starts in the idle state, so the camera stays off until a fade is triggered.
        Reset();
    }

    // Use this for initialization
    void Start()
    {
        mat = new Material(shader);
    }

    void OnDestroy()
    {
        if (tweener != null)
        {
            tweener.Kill(false);
            tweener = null;
        }

        if (null != mat)
        {
            // allowDestroyingAssets is true, so the material is destroyed even if it is treated as
            // an asset.
            DestroyImmediate(mat, true);
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Update runs only while the component is enabled, which means only during a fade.
        mat.SetFloat("_Process", fadeProcess);
    }

    void OnRenderImage(RenderTexture source, RenderTexture destination)
    {
        Graphics.Blit(source, destination, mat);
    }

    void Reset()
    {
        fadeProcess = 1;

        this.enabled = false;

        selfCamera.enabled = false;
    }

    public void TriggerFade()
    {

        KillFadeTween();
        this.enabled = true;
        selfCamera.enabled = true;

        // Two Yoyo loops with time = 1 go from 1 to 0 over 1 second and back to 1 over another
        // second, after which OnComplete returns everything to idle.
        tweener = DOTween.To(x =>
        {
            fadeProcess = x;
        }, 1f, 0f, time).SetLoops(2, LoopType.Yoyo).SetEase(Ease.Linear).OnComplete(() =>
        {
            Reset();
        });
    }

    public void SetCameraDepth(float depth)
    {
        selfCamera.depth = depth;
    }

    public void KillFadeTween()
    {
        if (tweener != null)
        {
            // Kill(false) does not run OnComplete, so Reset is called explicitly afterwards.
            tweener.Kill(false);
            tweener = null;
        }

        Reset();
    }
}
