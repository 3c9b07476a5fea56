/*
 * Shows or hides objects by quality level: each target is active only at the levels it lists. The
 * level used is QualityConfig.QualityLevel, unless overrideLevel pins one (>= 0);
 * ResetOverrideLevel drops the pin and follows the config again. Targets are re-applied whenever
 * the config level changes while this component is enabled.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Nirvana
{
    public sealed class QualityControlActive : MonoBehaviour
    {
        [Serializable]
        public struct ControlItem
        {
            public GameObject Target;
            public int[] ActiveLevels;
        }

        [SerializeField] private ControlItem[] controls = new ControlItem[0];
        [SerializeField] private int overrideLevel = -1;

        private LinkedListNode<Action> listenNode;

        public void ResetOverrideLevel()
        {
            overrideLevel = -1;
            Apply();
        }

        private void OnEnable()
        {
            listenNode = QualityConfig.ListenQualityChanged(Apply);
            Apply();
        }

        private void OnDisable()
        {
            QualityConfig.UnlistenQualtiy(listenNode);
            listenNode = null;
        }

        private void Apply()
        {
            int level = overrideLevel >= 0 ? overrideLevel : QualityConfig.QualityLevel;
            foreach (var item in controls)
            {
                if (item.Target != null)
                {
                    item.Target.SetActive(item.ActiveLevels != null && Array.IndexOf(item.ActiveLevels, level) >= 0);
                }
            }
        }
    }
}
