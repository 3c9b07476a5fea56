/*
 * Contract for setting the load priority that an animation controller attachment uses.
 */
using UnityEngine;

namespace SrpEngine.WebGL
{
    public interface IAnimControllerAttach
    {
        //手动播放技能时，使用高优先级来加载asset
        void SetLoadPriority(WebGLLoadUtility.LoadPriority loadPriority);
    }
}
