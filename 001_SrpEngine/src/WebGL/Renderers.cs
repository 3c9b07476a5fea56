/*
 * Registers renderers under a category tag and lets a power-testing switch hide or show whole
 * categories through RendererVisibles with the PowerTesting reason. powerTestingTagSet remembers
 * which tags are switched off, so a renderer added later under such a tag is hidden as soon as it
 * is added.
 */
using System.Collections.Generic;
using UnityEngine;

namespace SrpEngine.WebGL
{
    public class Renderers
    {
        public enum RendererTag
        {
            Actor,
            Effect,
            Scene,
            Owner,
            SceneObstacle,
        }

        private static Dictionary<Renderer, RendererTag> renderDic = new Dictionary<Renderer, RendererTag>();

        private static HashSet<RendererTag> powerTestingTagSet = new HashSet<RendererTag>();

        public static void OnGameStop()
        {
            renderDic.Clear();
            powerTestingTagSet.Clear();
        }

        public static void Add(Renderer renderer,RendererTag rendererTag)
        {
            if(null == renderer)
            {
                return;
            }
            // TryAdd keeps the first tag given for a renderer. The check below still uses the tag
            // passed in this call.
            renderDic.TryAdd(renderer,rendererTag);
            if (powerTestingTagSet.Contains(rendererTag)) 
            {
                RendererVisibles.SetForceRenderingOff(renderer, true, RendererVisibles.RenderingReason.PowerTesting);
            }
        }

        public static void Remove(Renderer renderer)
        {
            if(null != renderer)
            {
                renderDic.Remove(renderer);
            }
        }
        public static void SetForceRenderingOffInPowerTesting(RendererTag rendererTag, bool isForceRendererOff)
        {
            if (isForceRendererOff)
            {
                powerTestingTagSet.Add(rendererTag);
            }
            else
            {
                powerTestingTagSet.Remove(rendererTag);
            }
            // Only renderers stored under this tag are touched. The null check uses Unity's
            // overloaded comparison, which skips renderers that have been destroyed but are still
            // keys.
            foreach (var kv in renderDic)
            {
                if (null != kv.Key && kv.Value == rendererTag)
                {
                    RendererVisibles.SetForceRenderingOff(kv.Key, isForceRendererOff, RendererVisibles.RenderingReason.PowerTesting);
                }
            }
        }
    }
}
