/*
 * Fades a set of shared materials in by raising their color alpha from 0 to 1 over gradientTime
 * seconds, then stops the listed models from rendering by zeroing their rendering layer masks.
 * SetOnEnable must be called first. It collects the unique materials from an
 * AreaGradientObjSetting and hides the active cull objects. Update advances the fade each frame.
 * OnDisable reactivates the hidden objects and restores the saved masks. ExecuteInEditMode makes
 * all of this run in the editor as well.
 */
using System.Collections.Generic;
using UnityEngine;

[ExecuteInEditMode]
public class AreaGradientSetting : MonoBehaviour
{
    public AreaGradientObjSetting areaGradientObjSetting;
    /// <summary>
    /// Fade length in seconds; with the default 2, alpha reaches 1 after two seconds.
    /// </summary>
    public float gradientTime = 2;
    public float prog;
    public GameObject[] cullObjs;

    private bool radialEnable = false;
    private float passTime;

    public MeshRenderer[] modelsMeshRenderers;
    /// <summary>
    /// Saved masks, matched by index to modelsMeshRenderers, so ResetLayer can put them back.
    /// </summary>
    private uint[] modelsLayer;
    private bool isSetLayer = false;
    private int colorID = Shader.PropertyToID("_Color");
    private List<Material> materials = new List<Material>();
    private List<GameObject> objCull = new List<GameObject>();
    private MeshRenderer[] meshRenderers;

    /// <summary>
    /// Resets the timer and progress, then rebuilds the material and cull lists from scratch, so
    /// calling it again restarts the fade.
    /// </summary>
    public void SetOnEnable(AreaGradientObjSetting objSetting)
    {
		if(cullObjs == null)
		{
            cullObjs = new GameObject[0];
        }

        if (objSetting == null)
        {
            return;
        }

        this.meshRenderers = objSetting.meshRenderers;
        meshRenderers = meshRenderers == null ? new MeshRenderer[0] : meshRenderers;
        isSetLayer = false;
        prog = 0;
        passTime = 0;
        this.materials.Clear();
        this.objCull.Clear();

        for (int i = 0; i < meshRenderers.Length; i++)
        {
            // Shared materials are edited, so every renderer that uses one fades with it; Contains
            // stops a material shared by several renderers from being added twice.
            Material mat = meshRenderers[i].sharedMaterial;
            if (mat != null && !materials.Contains(mat))
            {
                materials.Add(mat);
            }
        }

        for (int i = 0; i < cullObjs.Length; i++)
        {
            // Only objects that are active now are recorded, so OnDisable turns back on just the
            // ones hidden here.
            if (cullObjs[i].activeSelf)
            {
                objCull.Add(cullObjs[i]);
                cullObjs[i].SetActive(false);
            }
        }

        SetMaterialsProg(prog);
    }

	/// <summary>
	/// Undoes SetOnEnable and the end-of-fade step: shows the hidden objects again, clears the
	/// lists and restores the rendering layer masks.
	/// </summary>
	private void OnDisable()
	{
		for (int i = 0; i < objCull.Count; i++)
		{
			objCull[i].SetActive(true);
        }

        isSetLayer = false;
        this.materials.Clear();
        this.objCull.Clear();
        ResetLayer();
    }

    public void Update()
    {
        passTime += Time.deltaTime;
        // For example, with gradientTime 2 and 0.5 s elapsed, prog is 0.25; it is clamped at 1
        // once passTime reaches 2.
        prog = passTime / gradientTime;
        prog = prog > 1 ? 1 : prog;
        SetMaterialsProg(prog);
        // The flag makes the masks get saved only once; saving them again after they were zeroed
        // would store zeros and ResetLayer could not restore them.
        if (prog == 1 && !isSetLayer)
        {
            isSetLayer = true;
            SetNotVisibleLayer();
        }
    }

    private void SetMaterialsProg(float prog)
    {
        if (materials == null)
        {
            return;
        }

        for (int i = 0; i < materials.Count; i++)
        {
            Color color1 = materials[i].GetColor(colorID);
            // Only alpha changes; the material's RGB stays as it is.
            color1.a = prog;
            materials[i].SetColor(colorID, color1);
        }
    }

    void SetNotVisibleLayer()
    {
        if (modelsMeshRenderers == null)
        {
            return;
        }
        if (modelsLayer == null)
        {
            // The array is sized once, from the renderer count at the first call.
            modelsLayer = new uint[modelsMeshRenderers.Length];
        }
        for (int i = 0; i < modelsMeshRenderers.Length; i++)
        {
            MeshRenderer obj = modelsMeshRenderers[i];
            // A null entry stores 0, so the indexes stay matched with modelsMeshRenderers.
            modelsLayer[i] = obj == null ? 0 : obj.renderingLayerMask;
            if (obj != null)
            {
                obj.renderingLayerMask = 0;
            }
        }
    }

    private void ResetLayer()
    {
        if (modelsMeshRenderers == null || modelsLayer == null)
        {
            return;
        }
        
        for (int i = 0; i < modelsMeshRenderers.Length; i++)
        {
            MeshRenderer obj = modelsMeshRenderers[i];
            if (obj == null)
            {
                continue;
            }

            // Writes back the mask saved by SetNotVisibleLayer for the same index.
            obj.renderingLayerMask = modelsLayer[i];
        }
    }
}
