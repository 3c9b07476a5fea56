// Stand-in for Unity's Renderer.GetPropertyBlock: reads back the block SetPropertyBlock left on the renderer.
namespace UnityEngine
{
    public partial class Renderer
    {
        public void GetPropertyBlock(MaterialPropertyBlock dest)
        {
            dest.Clear();
            if (m_Block != null) dest.m_Sheet.CopyFrom(m_Block.m_Sheet);
        }
    }
}
