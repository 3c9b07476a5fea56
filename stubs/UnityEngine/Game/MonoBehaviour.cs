// Stand-in for Unity's MonoBehaviour.StopCoroutine(string): adds to stubs/UnityEngine/Core/Object.cs. Stops
// the coroutines that StartCoroutine(methodName) started from that iterator method.
namespace UnityEngine
{
    public partial class MonoBehaviour
    {
        public void StopCoroutine(string methodName)
        {
            foreach (var c in m_coroutines.ToArray()) if (c.m_root.GetType().Name.StartsWith("<" + methodName + ">")) c.Stop();
        }
    }
}
