/*
 * Draws a sprite's own polygon as a mesh instead of a quad. Setting the sprite copies its
 * vertices, triangles and UVs into a new mesh and passes its texture through a property block on
 * one material shared by every instance. Gizmos outline the mesh triangles in the scene view.
 */
using UnityEngine;

[ExecuteInEditMode]
[RequireComponent(typeof(MeshFilter))]
[RequireComponent(typeof(MeshRenderer))]
public class MeshSprite : MonoBehaviour
{

    [SerializeField]
    Sprite m_sprite;
    public Sprite sprite
    {
        get { return m_sprite; }
        set
        {
            m_sprite = value;
            SetMainTexture();
            GenerateFilter();
        }
    }

    MeshFilter meshFilter;
    MeshRenderer meshRenderer;
    Mesh m_mesh;
    /// <summary>
    /// Static and created on first use, so every instance shares one material; each sprite's
    /// texture goes through a property block instead of changing it.
    /// </summary>
    static Material m_material = null;

    Material material
    {
        get
        {
            if (null == m_material)
            {
                m_material = new Material(Shader.Find("UI/SpriteMesh"));
            }
            return m_material;
        }
    }

    void Awake()
    {
        meshFilter = this.GetComponent<MeshFilter>();
        meshRenderer = this.GetComponent<MeshRenderer>();
        meshRenderer.sharedMaterial = material;
        if (null != m_sprite)
        {
            SetMainTexture();
            GenerateFilter();
        }
    }

    void SetMainTexture()
    {
        meshRenderer = this.GetComponent<MeshRenderer>();
        if (null != m_sprite)
        {
            Texture texture = m_sprite.texture;
            MaterialPropertyBlock block = new MaterialPropertyBlock();
            block.SetTexture("_MainTex", texture);
            meshRenderer.SetPropertyBlock(block);
        }
        else
        {
            // A null sprite clears any block set earlier.
            meshRenderer.SetPropertyBlock(null);
        }
    }

    public void GenerateFilter()
    {
        if (null == m_sprite) return;
        // Sprite vertices are 2D, so each is copied with z = 0, and triangle indices are widened
        // to int; the mesh built on the first call is cleared and reused after that.
        if (null == m_mesh) m_mesh = new Mesh();
        else m_mesh.Clear();
        Mesh msh = m_mesh;
        Vector3[] vertics = new Vector3[m_sprite.vertices.Length];
        int[] triangles = new int[m_sprite.triangles.Length];
        for (int i = 0; i < vertics.Length; i++)
        {
            vertics[i] = m_sprite.vertices[i];
        }
        for (int i = 0; i < triangles.Length; i++)
        {
            triangles[i] = m_sprite.triangles[i];
        }
        msh.vertices = vertics;
        msh.triangles = triangles;
        msh.uv = m_sprite.uv;
        meshFilter = this.GetComponent<MeshFilter>();
        meshFilter.mesh = msh;
    }

    void OnDrawGizmos()
    {
        Gizmos.color = Color.gray;
        DrawMesh();
    }

    void OnDrawGizmosSelected()
    {
        Gizmos.color = Color.green;
        DrawMesh();
    }

    void DrawMesh()
    {
        if (null == meshFilter) return;
        Mesh msh = meshFilter.sharedMesh;
        if (null == msh) return;
        // Indices come in triples, one per triangle; each triple's three edges are drawn in world
        // space, gray normally and green when selected.
        int[] ids = msh.triangles;
        for (int i = 0; i < ids.Length; i += 3)
        {
            Gizmos.DrawLine(convert2World(msh.vertices[ids[i]]), convert2World(msh.vertices[ids[i + 1]]));
            Gizmos.DrawLine(convert2World(msh.vertices[ids[i]]), convert2World(msh.vertices[ids[i + 2]]));
            Gizmos.DrawLine(convert2World(msh.vertices[ids[i + 1]]), convert2World(msh.vertices[ids[i + 2]]));
        }
    }

    Vector3 convert2World(Vector3 src)
    {
        return transform.TransformPoint(src);
    }
}
