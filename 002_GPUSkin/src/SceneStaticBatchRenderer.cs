/*
 * Declares an empty MonoBehaviour with no fields or behaviour of its own.
 */
using UnityEngine;
using SrpEngine;
using SrpEngine.WebGL;

public class SceneStaticBatchRenderer : MonoBehaviour
{
   
}
