/*
 * Each LateUpdate, also in the editor, this object copies the target's pose, adding a rotation and
 * a position offset in the target's local axes.
 */
using UnityEngine;

[ExecuteInEditMode]
public class AttachTransform : MonoBehaviour
{
    [SerializeField]
    public Transform target;

// 坐标偏移值
    [SerializeField]
    public Vector3 offset;

// 旋转偏移值的欧拉角
    [SerializeField]
    public Vector3 rotation;

    void LateUpdate()
    {
        // 如果有绑定target
        if (target != null)
        {
            Quaternion additionalRotation = Quaternion.Euler(rotation);
            transform.rotation = target.rotation * additionalRotation;

// target坐标  +  按target旋转之后的offset
            transform.position = target.position + target.rotation * offset;
        }
    }
}
