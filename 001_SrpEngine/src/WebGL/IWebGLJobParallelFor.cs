/*
 * Contract for a job body that is called once per loop index.
 */
using Unity.Collections;
using UnityEngine;

namespace SrpEngine.WebGL
{
    public interface IWebGLJobParallelFor
    {
        void Execute(int forIndex);
    }
}
