/*
 * Holds an inspector-set list pairing a GameObject with a Material, exposed through the read-only
 * Items property.
 */
using UnityEngine;

public class OcclusionObject : MonoBehaviour
{
    [SerializeField]
    private OcclusionItme[] items;
    public OcclusionItme[] Items { get => items; }

    [System.Serializable]
    public struct OcclusionItme
    {
        public GameObject renderer;
        public Material occlusionMaterial;
    }
}
