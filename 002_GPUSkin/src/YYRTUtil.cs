/*
 * Builds a render-texture descriptor from the camera's pixel width and height: a single-sample 2D
 * colour target in the requested format and depth bits, with no automatic mips.
 */
using UnityEngine.Rendering;
using UnityEngine;
using SrpEngine;

/// <summary>
/// rt相关的工具类
/// </summary>
public class YYRTUtil
{

    /// <summary>
    /// camera must be non-null, because its pixel size is read directly.
    /// </summary>
    public static RenderTextureDescriptor GetRenderTextureDescriptor(int scale, int mod,  int scale2, RenderTextureFormat format, int depth = 0, Camera camera = null)
    {

        scale = Mathf.Clamp(scale, 1, 16);
        RenderTextureDescriptor descriptor =
            new RenderTextureDescriptor(camera.pixelWidth, camera.pixelHeight)//(width, height)
            {
                msaaSamples = 1,
                volumeDepth = 1, //关闭分层渲染
                dimension = TextureDimension.Tex2D,
                colorFormat = format, 
                depthBufferBits = depth,
                autoGenerateMips = false,
            };

        return descriptor;
    }
}
