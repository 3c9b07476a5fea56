// Stand-in for the WebGLInput plugin (WebGLSupport): only the members this project calls.
// There is no browser page, so there is no captured keyboard input to flush.
using UnityEngine;

namespace WebGLSupport
{
    public partial class WebGLInput : MonoBehaviour
    {
        public static void FlushCptureAllKeyboardInput() { }
    }
}
