// Stand-in for uGUI's canvas update step: Rebuild(PreRender) builds a dirty graphic's mesh (OnPopulateMesh, then
// the mesh modifiers on its GameObject). No pixels: the mesh itself is not kept.
namespace UnityEngine.UI
{
    public enum CanvasUpdate { Prelayout = 0, Layout = 1, PostLayout = 2, PreRender = 3, LatePreRender = 4 }

    public abstract partial class Graphic
    {
        public virtual void Rebuild(CanvasUpdate update)
        {
            if (update != CanvasUpdate.PreRender || !m_VertsDirty) return;
            m_VertsDirty = false;
            var vh = new VertexHelper();
            OnPopulateMesh(vh);
            foreach (var m in GetComponents<IMeshModifier>()) m.ModifyMesh(vh);
        }
    }
}
