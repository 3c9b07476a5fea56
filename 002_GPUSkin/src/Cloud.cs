/*
 * Draws animated, optionally lit clouds on the SkyDome mesh. On enable it takes the mesh, then
 * builds a material from CloudShader and CloudTexture; a failure at either step stops setup. Every
 * frame Update pushes the inspector values to the material and queues the mesh at the origin. In
 * the editor, changing the shader or texture destroys the material so it is rebuilt.
 */
using UnityEngine;

/**
    云
 */

[ExecuteInEditMode]
public class Cloud : MonoBehaviour {
    public GameObject SkyDome;
    public Shader CloudShader;
    public Texture2D CloudTexture;
    [Range(1, 4)]
    public int CloudTextureTiling = 1;
    [Range(1.0f, 10.0f)]
    public float AlphaSaturation = 1.5f;
    [Range(-1.0f, 1.0f)]
    public float RotateSpeed = 0.5f;
    public Color SkyColor = new Color(1, 1, 1);

    public bool EnableLightColor = false;
    public Color LightColor = new Color(0.8f, 1.0f, 1.0f);
    [Range(0.001f, 0.01f)]
    public float LightStep = 0.002f;
    [Range(0, 1)]
    public float LightStrength = 0.4f;
    public Transform LightTransform;
    [Range(0, 31)]
    public int DrawLayer = 0;

    void OnValidate()
    {
        if (!enabled)
        {
            return;
        }

        // Other values are pushed every frame, so only a shader or texture change needs a new
        // material.
        if (_material)
        {
            if (_material.shader != CloudShader || _material.mainTexture != CloudTexture)
            {
                DestroyImmediate(_material);
                _material = null;
            }
        }

        // Material creation is skipped when no mesh can be found, so nothing is drawn.
        if (!initMesh())
        {
            return;
        }

        if (!initMaterial())
        {
            return;
        }

        updateMaterial();
    }

    void OnEnable()
    {
        if (!initMesh())
        {
            return;
        }

        if (!initMaterial())
        {
            return;
        }

        updateMaterial();
    }

    void OnDisable()
    {
        if (_material)
        {
            // The material is DontSave, so it must be destroyed here or it would leak.
            DestroyImmediate(_material);
            _material = null;
        }
    }

    void Update()
    {
        // Runs in edit mode too; Graphics.DrawMesh queues the mesh for one frame only, so it must
        // be called every frame. It is drawn on DrawLayer.
        if (_mesh && _material)
        {
            updateMaterial();
            Graphics.DrawMesh(_mesh, Vector3.zero, Quaternion.identity, _material, DrawLayer);
        }
    }

    private Mesh _mesh;
    private Material _material;

    bool initMesh()
    {
        if (!_mesh)
        {
            if (SkyDome == null)
            {
                return false;
            }
            var meshFilter = SkyDome.GetComponent<MeshFilter>();
            if (meshFilter == null)
            {
                return false;
            }
            if (meshFilter.sharedMesh == null)
            {
                return false;
            }
            _mesh = meshFilter.sharedMesh;
            // Huge bounds keep the cloud dome from being frustum-culled; this also changes the
            // shared mesh asset.
            _mesh.bounds = new Bounds(Vector3.zero, Vector3.one * 2000000000);
        }
        return true;
    }

    bool initMaterial()
    {
        if (!_material)
        {
            // Both the shader and the texture are required; if either is missing, no material is
            // made and Update draws nothing.
            if (CloudShader == null)
            {
                return false;
            }
            if (CloudTexture == null)
            {
                return false;
            }
            _material = new Material(CloudShader);
            _material.mainTexture = CloudTexture as Texture;
            _material.hideFlags = HideFlags.DontSave;
        }
        return true;
    }

    bool updateMaterial()
    {
        if (!_material)
        {
            return false;
        }
        _material.SetInt("_TexTiling", CloudTextureTiling);
        _material.SetFloat("_AlphaSaturation", AlphaSaturation);
        _material.SetFloat("_RotateSpeed", RotateSpeed);
        _material.SetColor("_SkyColor", SkyColor);
        if (EnableLightColor)
        {
            // The LIGHT_COLOR keyword switches the shader variant; the light values are sent only
            // while it is on.
            _material.EnableKeyword("LIGHT_COLOR");
            _material.SetColor("_LightColor", LightColor);
            _material.SetFloat("_LightStep", LightStep);
            _material.SetFloat("_LightStrength", LightStrength);
            if (LightTransform)
            {
                // The negated forward vector points toward the light. Without LightTransform,
                // _LightDir keeps whatever value it last had.
                _material.SetVector("_LightDir", LightTransform.forward * (-1));
            }
        }
        else
        {
            _material.DisableKeyword("LIGHT_COLOR");
        }
        return true;
    }
}
