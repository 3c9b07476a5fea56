/*
 * Holds the settings for an effect attached to an actor: the effect asset, attach transform,
 * scale, position and a play-on-awake flag. Most of them can be set from code, and OnEnable
 * decides whether to play or stop the effect.
 */
using UnityEngine;
using UnityEngine.Events;
using Nirvana;

public sealed class ActorAttachEffect : MonoBehaviour
{
    [SerializeField] [Tooltip("The effect prefab")] [AssetType(typeof(EffectControl))]
    private AssetID effectAsset;

    public AssetID EffectAsset
    {
        set { effectAsset = value; }
        get { return effectAsset; }
    }

    [SerializeField] private Transform attachTransform;
    public Transform AttachTransform
    {
        set { attachTransform = value; }
    }

    public bool playOnAwake;
    private bool hasEffect;
    private GameObject effect;

    [SerializeField] private Vector3 scale = new Vector3(1.0f, 1.0f, 1.0f);
    private Vector3 position = new Vector3(0.0f, 0.0f, 0.0f);

    public Vector3 SetPosition
    {
        set { position = value; }
    }

    public Vector3 Scale
    {
        set { scale = value; }
    }

    /// <summary>
    /// Runs on every enable, not only the first, so playOnAwake is checked again each time the
    /// object is re-enabled.
    /// </summary>
    private void OnEnable()
    {
        if (playOnAwake)
        {
            PlayEffect();
        }
        else
        {
            StopEffect();
        }
    }

    public void PlayEffect()
    {
    }

    public void StopEffect()
    {
    }
}
