/*
 * After each frame's updates, even in the editor, turns this object to face the target when one is
 * set.
 */
using UnityEngine;

namespace Nirvana
{
    [ExecuteInEditMode]
    public sealed class LookTarget : MonoBehaviour
    {
        [SerializeField]
        Transform target;

        void LateUpdate()
        {
            if(target != null)
            {
                transform.LookAt(target);
            }
        }
    }
}
