// Stand-in for the project's modified uGUI: the members stock uGUI lacks that the project calls
// (the rest of the fork's members sit beside their classes in Graphic.cs).
namespace UnityEngine
{
    // A vertex with only position, colour and uv0.
    public partial struct SimpleUIVertex
    {
        public Vector3 position;
        public Color32 color;
        public Vector2 uv0;
    }
}

namespace UnityEngine.UI
{
    public partial class VertexHelper
    {
        public void AddSimpleUIVertexQuadPosColorUV01(SimpleUIVertex[] verts)
        {
            int start = currentVertCount;
            for (int i = 0; i < 4; i++) AddVert(verts[i].position, verts[i].color, verts[i].uv0);
            AddQuad(start);
        }
    }
}
