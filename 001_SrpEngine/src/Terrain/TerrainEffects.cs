/*
 * Registry of terrain effects reached through the lazily created Instance. The set is static, so
 * every instance shares it. AddEffect ignores an effect already present. GetEffect appends each
 * registered effect whose type matches to the caller's list without clearing that list, in the
 * set's unspecified order.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Rendering;

namespace SrpEngine.Terrain
{
    public class TerrainEffects
    {
        static TerrainEffects impl;

        public TerrainEffects()
        {
            impl = null;
        }

        public static TerrainEffects Instance
        {
            get
            {
                if(impl == null)
                {
                    impl = new TerrainEffects();
                }
                return impl;
            }
        }

        static HashSet<ITerrainEffect> effects = new HashSet<ITerrainEffect>();
        public void AddEffect(ITerrainEffect effect)
        {
            effects.Add(effect);
        }

        public void RemoveEffect(ITerrainEffect effect)
        {
            effects.Remove(effect);
        }

        public void GetEffect(TerrainEffectType effectType,List<ITerrainEffect> list)
        {
            foreach(var effect in effects)
            {
                if(effect.GetTerrainEffectType() == effectType)
                {
                    list.Add(effect);
                }
            }
        }
    }
}
