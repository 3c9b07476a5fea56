/*
 * Counts requests for camera depth and pushes the resulting on/off state to every registered
 * DepthCamera each time the count changes.
 */
using UnityEngine;
using System.Collections.Generic;
using SrpEngine.WebGL;
using Nirvana;

/// <summary>
/// 控制相机是否开启Depth
/// 如果不需要获取Scene的Depth，可以设置相机的depth为false
/// 因为该标识开启后会造成drawcall从后往前渲染，变为先渲染scene再渲染ui
/// 同时该标识开启后会让相机处于isDirty则始终重新绘制主界面
/// 虽然我们设置表示为false，情况下unity依旧会保留Depth，这里我们完全移除Depth
/// </summary>
public class CameraDepthMgr : Singleton<CameraDepthMgr>
{
    public bool IsOpenCameraDepth
    {
        get
        {
            // Depth is on while at least one open has not been matched by a close.
            return count > 0;
        }
    }

    HashSet<DepthCamera> depthCameraSet = new HashSet<DepthCamera>();

    int count = 0;

    public void OpenCameraDepth()
    {
        count++;
        UpdateStatus();
    }

    public void CloseCameraDepth()
    {
        // More closes than opens push the count below zero, and depth then stays off until opens
        // balance it again.
        count--;
        UpdateStatus();
    }

    public void Add(DepthCamera camera)
    {
        // Registering a camera does not push the current state to it; it receives the state on the
        // next open or close.
        depthCameraSet.Add(camera);
    }

    public void Remove(DepthCamera camera)
    {
        depthCameraSet.Remove(camera);
    }

    public void OnGameStop()
    {
        // Only the camera set is cleared, so the open count carries over.
        depthCameraSet.Clear();
    }

    void UpdateStatus()
    {
        NotifyCamera(IsOpenCameraDepth);
    }

    void NotifyCamera(bool isOn)
    {
        foreach (var item in depthCameraSet)
        {
            item.SetIsOpenDepth(isOn);
        }
    }
}
