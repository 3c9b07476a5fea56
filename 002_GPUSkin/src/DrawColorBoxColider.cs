/*
 * Requires a BoxCollider and destroys itself as soon as it wakes, leaving the collider in place.
 */
using UnityEngine;


[ExecuteInEditMode]   
[AddComponentMenu("Physics/Visualized Box Collider")]
[RequireComponent(typeof(BoxCollider))]
[DisallowMultipleComponent]
    public class DrawColorBoxColider : MonoBehaviour
    {
        public Color Color = Color.black;

        protected int _layer;

    void Awake()
    {
        Destroy(this);
    }
    }
