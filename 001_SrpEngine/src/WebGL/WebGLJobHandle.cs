using UnityEngine;

namespace SrpEngine.WebGL
{
    /// <summary>
    /// Runs an indexed job spread over frames; Complete finishes the rest at once.
    /// </summary>
    public class WebGLJobHandle
    {
        public IWebGLJobParallelFor webGLJobParallelFor;
        public int curIndex;
        public int length;
        public int loopCountInFrame;    //每帧执行次数
        public void Complete()
        {
            if (curIndex >= length)
                return;

            // curIndex is advanced to length here, so IsCompleted is true after Complete.
            for (int i = curIndex; i < length; i++)
            {
                webGLJobParallelFor.Execute(i);
            }
            curIndex = length;
        }

        public bool IsCompleted { get { return curIndex >= length; } }
    }
}
