/*
 * Scales the resolution of scalable render buffers. Each camera render eases a current scale
 * toward a target by a fixed step. When the scale is idle, it lowers the target while the main
 * camera moves and raises it back to 1 once the camera stops.
 */
using SrpEngine.Modules;
using UnityEngine;

namespace SrpEngine
{
    public class DynamicResoluction
    {

        float curScale = 1;
        float targetScale = 1;

        float speed;
        Vector3 oldMainCameraPosition;

        public float GetScale()
        {
            return curScale;
        }

        public void TweenScaleTo(float targetScale, float speed)
        {
            // The target is clamped to [0.1, 1], so 1.5 becomes 1 and 0.05 becomes 0.1. SetScale
            // applies its value directly, without this clamp.
            this.targetScale = Mathf.Max(Mathf.Min(targetScale, 1), 0.1f);
            this.speed = speed;
        }

        public void SetScale(float targetScale)
        {
            curScale = targetScale;
            this.targetScale = targetScale;
            ScalableBufferManager.ResizeBuffers(curScale, curScale);
        }

        public void Execute(PipelineContext pipelineContext)
        {
            if (!pipelineContext.modulesSetting.dynamicResoluction.useDynaimcResoluction)
                return;

            if (!SystemInfos.IsSupportsDynamicScale())
                return;

            // Auto scaling only picks a new target once the tween has settled or has zero speed.
            if (curScale == targetScale || speed == 0)
            {
                CheckAutoScale(pipelineContext);
                return;
            }

            // Moves one speed step and clamps at the target so it cannot overshoot. For example,
            // going from 1 toward 0.5 at speed 0.2, the scale goes 0.8, 0.6, 0.5.
            int direction = targetScale > curScale ? 1 : -1;
            curScale += direction * speed;
            curScale = direction == 1 ? Mathf.Min(targetScale, curScale) : Mathf.Max(targetScale, curScale);
            ScalableBufferManager.ResizeBuffers(curScale, curScale);
        }

        void CheckAutoScale(PipelineContext pipelineContext)
        {
            ModulesSetting.DynamicResoluctionSetting setting = pipelineContext.modulesSetting.dynamicResoluction;
            if (!setting.useDynaimcResoluction || !setting.useAutoScaleInCameraMove)
                return;

            // A zero position counts as unset and is seeded from the camera, so the first check
            // sees no movement and tweens back to 1.
            if (oldMainCameraPosition == Vector3.zero)
            {
                oldMainCameraPosition = Cameras.mainCameraPosition;
            }

            if (oldMainCameraPosition != Cameras.mainCameraPosition)
            {
                oldMainCameraPosition = Cameras.mainCameraPosition;
                TweenScaleTo(pipelineContext.modulesSetting.dynamicResoluction.autoScaleMin, pipelineContext.modulesSetting.dynamicResoluction.autoScaleSpeed);
            }
            else
            {
                TweenScaleTo(1, pipelineContext.modulesSetting.dynamicResoluction.autoResumeSpeed);
            }
        }
    }
}
