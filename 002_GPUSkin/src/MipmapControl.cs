/*
 * While enabled, even in edit mode, this applies a serialized mip-map bias to the listed textures
 * and resets them to 0 when disabled. Negative values such as the default -1 favour sharper mip
 * levels.
 */
using UnityEngine;

/// <summary>
/// 对场景中的特定图片进行mipmapBias控制, 精准控制
/// 而不是通过改变项目解析度来控制(会影响到所有图片)
/// 有时候所有图片都切换比较粗糙, 让它模糊就可以了
/// </summary>
[ExecuteInEditMode]
public class MipmapControl : MonoBehaviour
{
    //已经放入Texture, 毕竟GameObject.Find不好
    [SerializeField]
    private Texture[] textures;
    [SerializeField]
    private float mipMapBias = -1f;

    private void OnEnable()
    {
        foreach (var item in textures)
        {
            item.mipMapBias = mipMapBias;
        }
    }

    private void OnDisable()
    {
        foreach (var item in textures)
        {
            //default 0
            item.mipMapBias = 0.0f;
        }
    }
}
