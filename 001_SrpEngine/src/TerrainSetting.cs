/*
 * Asset holding the patch and detail settings, with a dirty flag that OnValidate sets whenever the
 * editor validates the asset.
 */
using UnityEngine;

namespace SrpEngine{
    [CreateAssetMenu(menuName = "SrpEngine/TerrainSetting")]
    public class TerrainSetting : ScriptableObject, ISetting {
        public PatchSetting patch;
        public DetailSetting detail;

        /// <summary>
        /// Being NonSerialized, isDirty starts as false each time the asset is loaded.
        /// </summary>
        [System.NonSerialized]
        public bool isDirty;

        public void OnValidate()
        {
            MarkDirty();
        }

        public void MarkDirty()
        {
            isDirty = true;
        }
    }
};
