/*
 * Draws a textured sky dome as the render pipeline's skybox. On enable it registers itself as the
 * override skybox with Features. It then takes the mesh from SkyDome's MeshFilter and builds a
 * material from Shader with the texture and tiling/offset. The pipeline then calls Draw, which
 * fails until mesh, material and texture all exist. ChangeSceneAtmosphere and
 * RecoverSceneAtmosphere switch curTexture between preTexture and the texture captured in Awake.
 */
using System;
using UnityEngine;
using UnityEngine.Rendering;
using SrpEngine;

/**
    背景帽子,渲染天空盒
 */

[ExecuteInEditMode]
public class BackgroundDome : MonoBehaviour, ISkybox
{
    public GameObject SkyDome;
    public Shader Shader;
    public Vector4 MainTexST = new Vector4(1,1,0,0);
    public Texture2D texture;
    [Range(0,31)]
    public int DrawLayer;
    public Texture2D preTexture;
    Texture2D showTexture;
    Texture2D curTexture;
    private void Awake()
    {
        // Captures the texture at load so RecoverSceneAtmosphere can restore it later.
        showTexture = texture;
    }

    void OnValidate()
    {
        if (!enabled)
        {
            return;
        }
        TryInitMesh();
        TryInitMaterial();
        UpdateMaterial();
    }
    public void ChangeSceneAtmosphere(Color fogColor, float fogStatDis, float fogEndDis, bool isChangeSky = true)
    {
        if (preTexture == null)
        {
            return;
        }
        // With isChangeSky false, curTexture keeps its current value.
        curTexture = isChangeSky ? preTexture : curTexture;
        UpdateMaterial();
    }
    public void RecoverSceneAtmosphere()
    {
        if (curTexture == null)
        {
            return;
        }
        curTexture = null;
        UpdateMaterial();
    }
    public void ChangeMesh(Mesh mesh)
    {
        this.mesh = mesh;
        // Huge bounds keep the dome from being frustum-culled; the mesh passed in must not be
        // null.
        mesh.bounds = new Bounds(Vector3.zero, Vector3.one * 2000000000);
    }
    public void ChangeTexture(Texture2D texture)
    {
        this.texture = texture;
        // If no material exists yet, the new texture is applied when TryInitMaterial runs.
        UpdateMaterial();
    }
    void OnEnable()
    {  
       // Registers before the mesh and material exist; Draw returns false until they are ready.
       Features.Instance.SetOverrideSkybox(this);    

        TryInitMesh();
        TryInitMaterial();
        UpdateMaterial();
    }
    void OnDisable()
    {
        Features.Instance.SetOverrideSkybox(null);
        if (null != material)
        {
            // Unity's null check treats the destroyed material as null, so it is rebuilt on the
            // next enable.
            DestroyImmediate(material);
        }
    }
    Mesh mesh;
    void TryInitMesh()
    {
        if (null == mesh)
        {
            if (SkyDome == null)
            {
                return;
            }
            var meshFilter = SkyDome.GetComponent<MeshFilter>();
            if (meshFilter == null)
            {
                return;
            }
            if (meshFilter.sharedMesh == null)
            {
                return;
            }
            mesh = meshFilter.sharedMesh;
            // This changes the bounds on the shared mesh asset itself, so every user of that mesh
            // stops being culled too.
            mesh.bounds = new Bounds(Vector3.zero, Vector3.one * 2000000000);
        }
    }

    Material material;
    void TryInitMaterial()
    {
        if (null == material)
        {
            material = new Material(Shader);
            // DontSave keeps the material out of saved scenes, so it must be destroyed by hand, as
            // OnDisable does.
            material.hideFlags = HideFlags.DontSave;
            material.SetVector("_MainTex_ST", MainTexST);
            RenderPipelineUtil.TryUseEditorShaderInEditorAbMode(material);
            material.mainTexture = texture;
        }
    }
    public Material GetMaterial()
    {
        if (!(bool)material)
        {
            TryInitMaterial();
        }
     
        return material;
    }
    bool UpdateMaterial()
    {
        if (!material)
        {
            return false;
        }
        material.mainTexture = null != curTexture ? curTexture : texture;
        material.SetVector("_MainTex_ST", MainTexST);
        return true;
    }

    public bool Draw(PipelineContext pipelineContext)
    {
        if (null == material || null == mesh || null == texture)
        {
            return false;
        }

        /* CommandBufferPool           vs           new CommandBuffer
         * 1.同时存在的CommandBuffer数量 vs 每次调用的CommandBuffer数量。
         * 2.对CommandBuffer的初始化以及GC。
         * 3.CommandBuffer GC时机:立即DrawC#;延迟DrawCPP.
         * 4.当前需求非立即提交需求
         */
        var commandBuffer = CommandBufferPool.Get("DrawSkybox");
        // The identity matrix draws the dome at the world origin, whatever this object's transform
        // is.
        commandBuffer.DrawMesh(mesh, Matrix4x4.identity, material);
        pipelineContext.context.ExecuteCommandBuffer(commandBuffer);
        // Executing copies the buffer's commands into the render context, so the buffer can go
        // back to the pool right away.
        CommandBufferPool.Release(commandBuffer);
        return true;
    }
}
