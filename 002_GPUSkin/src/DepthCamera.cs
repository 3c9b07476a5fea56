/*
 * Each enabled camera registers with the CameraDepthMgr singleton and takes its current depth
 * flag; SetIsOpenDepth then switches the camera between a depth texture and none.
 */
using UnityEngine;
using Nirvana;
/// <summary>
/// 控制相机渲染CameraDepthTexture
/// </summary>
public class DepthCamera : MonoBehaviour
{
    bool isOn = false;
    Camera m_Camera;
    void Awake()
    {
        m_Camera = GetComponent<Camera>();
    }

    void UpdateStatus()
    {
        if (isOn)
            m_Camera.depthTextureMode = DepthTextureMode.Depth;
        else
            m_Camera.depthTextureMode = DepthTextureMode.None;
    }

    void OnEnable()
    {
        Singleton<CameraDepthMgr>.Instance.Add(this);
        // This is read again on every enable, so a re-enabled camera picks up the current setting.
        isOn = Singleton<CameraDepthMgr>.Instance.IsOpenCameraDepth;
        UpdateStatus();
    }

    void OnDisable()
    {
        Singleton<CameraDepthMgr>.Instance.Remove(this);
    }

    public void SetIsOpenDepth(bool isOn)
    {
        this.isOn = isOn;
        UpdateStatus();
    }
}
