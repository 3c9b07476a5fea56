/*
 * Base type for the profiles here. Every hook is an empty virtual method, so a subclass overrides
 * only what it uses.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Text;

namespace SrpEngine.WebGL
{
    public class WebGLBaseProfile
    {
        public virtual void OnGameStop()
        {
        }

        public virtual void SetView(GameObject prefab, Text text, Button _parentBtn)
        {
        }

        public virtual void Start()
        {
        }

        public virtual void Stop(Action<bool, string> callback)
        {
        }

        public virtual void Update()
        {
        }

        public virtual void AddEventName(string eventName)
        {
        }
        public virtual void OnEnterGameScene()
        {
        }

        /// <summary>
        /// Calls back with success at once and appends nothing to the builder.
        /// </summary>
        public virtual void GenerateReport(StringBuilder stringBuilder, Action<bool, string> callBack)
        {
            callBack(true, string.Empty);
        }
    }
}
