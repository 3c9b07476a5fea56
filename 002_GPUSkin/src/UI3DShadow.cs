/*
 * Blob shadow under a 3D model shown in the UI: each frame it moves to the target's position on
 * its own height, so it stays under the model on the ground plane. No target, no movement.
 */
using UnityEngine;

public class UI3DShadow : MonoBehaviour
{
    private Transform target;

    public void SetTarget(Transform target)
    {
        this.target = target;
        LateUpdate();
    }

    private void LateUpdate()
    {
        if (target == null) return;
        var p = target.position;
        transform.position = new Vector3(p.x, transform.position.y, p.z);
    }
}
