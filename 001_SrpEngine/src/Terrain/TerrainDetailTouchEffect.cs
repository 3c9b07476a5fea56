/*
 * Feeds the world positions of registered transforms to terrain shaders as a touch effect.
 * Triggers are added and removed by reference. ApplyEffect prunes destroyed transforms and copies
 * up to MaxCount positions into a fixed array. It then either enables ENABLE_TERRAIN_EFFECT_TOUCH
 * and sets the count and positions as globals, or disables the keyword when none remain.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Rendering;

namespace SrpEngine.Terrain
{
    public class TerrainDetailTouchEffect : ITerrainEffect
    {
        List<Transform> triggers = new List<Transform>();
        public const int MaxCount = 1;
        public void AddTrigger(Transform transform)
        {
            triggers.Add(transform);
        }

        public void RemoveTrigger(Transform transform)
        {
            triggers.Remove(transform);
        }

        public void ClearTriggers()
        {
            triggers.Clear();
        }


        Vector4[] touchPositions = new Vector4[MaxCount];
        public TerrainEffectType GetTerrainEffectType()
        {
            return TerrainEffectType.Touch;
        }

        public void ApplyEffect(CommandBuffer cmd)
        {
            //校验孔
            int validCount = 0;
            // Walks backward so RemoveAt skips no entry and the most recently added live triggers
            // win; with MaxCount 1 and triggers [A, B, C], only C is used and the loop stops,
            // leaving A and B unchecked.
            for (int i = triggers.Count - 1; i >= 0; i--)
            {
                if (!triggers[i])
                {
                    triggers.RemoveAt(i);
                    continue;
                }
                touchPositions[validCount] = triggers[i].position;
                validCount++;
                if (validCount >= MaxCount)
                {
                    break;
                }
            }

            //如果无效
            if (validCount <= 0)
            {
                cmd.DisableShaderKeyword(TerrainKeyword.KEYWORD_ENABLE_TERRAIN_EFFECT_TOUCH);
                return;
            }
            cmd.EnableShaderKeyword(TerrainKeyword.KEYWORD_ENABLE_TERRAIN_EFFECT_TOUCH);
            cmd.SetGlobalFloat(TerrainShaderID.TouchCount,validCount);
            cmd.SetGlobalVectorArray(TerrainShaderID.TouchPosition,touchPositions);
        }
    }
    
}
