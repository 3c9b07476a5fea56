/*
 * Tracks, for each Renderer, a bit mask of the reasons that currently force it off, and sets
 * forceRenderingOff while any bit is set. Each RenderingReason value selects bit 1 << value, so
 * one caller clearing its reason doesn't show a renderer that another reason still hides. Entries
 * stay until UnRegister or OnGameStop.
 */
using System.Collections.Generic;
using UnityEngine;

namespace SrpEngine.WebGL
{
    public class RendererVisibles
    {
        public enum RenderingReason
        {
            None = 0,
            Culling = 1,//剪切关闭渲染
            Anim = 2,//动画控制关闭渲染
            Material = 3,//材质控制关闭渲染
            Mesh = 4,//Mesh控制关闭渲染
            MeshParticle = 5,//粒子播放Mesh
            PowerTesting = 6,//性能测试脚本关闭渲染
            Split = 7,//分身技能控制关闭
            GPUSkinAnim = 8,//GPUSkin动画控制关闭渲染
            Error = 9,
            SceneCulling = 10,
            NotAround = 11,
            AnimationClipIsNotReady = 12,
        }

        /// <summary>
        /// Value is the reason mask. For example, Anim (2) and Mesh (4) together give 4 | 16 = 20.
        /// </summary>
        private static Dictionary<Renderer, int> renderDic = new Dictionary<Renderer, int>();

        /// <summary>
        /// The leak warning fires at most once between OnGameStop calls.
        /// </summary>
        private static bool isWarmingLog = true;

        public static void OnGameStop()
        {
            renderDic.Clear();
            isWarmingLog = true;
        }
        // reason是否标记动作具有强制关闭渲染作用
        public static bool IsSetForceReneringOff(Renderer renderer, RenderingReason reason)
        {
            if (!renderDic.TryGetValue(renderer, out var renderingReason))
            {
                return false;
            }
            // With mask 20, asking about Mesh tests 20 & 16, which is nonzero, so the result is
            // true.
            return ((renderingReason & (1 << (int)reason)) != 0);
        }

        public static void SetForceRenderingOff(Renderer renderer, bool isForceRendererOff, RenderingReason reason)
        {
            if (null == renderer)
                return;

            // The warning is checked only when an unseen renderer arrives while more than 10000
            // are already tracked.
            if (!renderDic.TryGetValue(renderer, out var renderingReason) && renderDic.Count > 10000 && isWarmingLog)
            {
                isWarmingLog = false;
                Debug.LogErrorFormat("[RendererVisibles] SetForceRenderingOff, 数量超过预期值10000，可能已经泄漏！{0}",renderDic.Count);
            }
            if (isForceRendererOff)
            {
                renderingReason |= 1 << (int)reason;
            }
            else
            {
                // Clearing Anim from mask 4 leaves 0, so the renderer is shown again below.
                // Clearing it from 20 leaves 16, so it stays hidden.
                renderingReason &= ~(1 << (int)reason);
            }
            // The entry is kept even when the mask drops to 0, so the count grows until UnRegister
            // is called.
            renderDic[renderer] = renderingReason;
            renderer.forceRenderingOff = (renderingReason != 0);
        }

        public static void UnRegister(Renderer renderer)
        {
            if (null != renderer)
            {
                renderDic.Remove(renderer);
            }
        }
    }
}
