/*
 * Draws, from the camera's culling results, the renderers whose shader passes carry any of the
 * given tags and whose layer is in cullingMask. The opaque queue is drawn first, sorted with
 * CommonOpaque, then the transparent queue, sorted with CommonTransparent. Only the pass-event
 * Execute draws; the process-step Execute is empty, and GetAttributeFlag requests nothing extra.
 */
using SrpEngine;
using System.Collections.Generic;
using UnityEngine.Rendering;
using UnityEngine;

public class YYRenderObj : IFeature, IExecute
{
    private LayerMask cullingMask;
    protected List<ShaderTagId> shaderTagIdList = new List<ShaderTagId>();
    public YYRenderObj(LayerMask cullingMask,string[] tags)
    {
        this.cullingMask = cullingMask;
        // Each tag string becomes a ShaderTagId once, here, and both draw calls reuse the list
        // every frame.
        for(int i=0;i<tags.Length;i++)
        {
            string tag = tags[i];
            shaderTagIdList.Add(new ShaderTagId(tag));
        }
    }


    public void Execute(PassEvent passEvent, PipelineContext pipelineContext)
    {
        Render(pipelineContext);
    }

    /// <summary>
    /// Opaque objects are drawn first so transparent ones blend over them; subclasses can replace
    /// the order or either step.
    /// </summary>
    protected virtual void Render(PipelineContext pipelineContext)
    {
         DrawOpaque(pipelineContext);
         DrawTransparent(pipelineContext);
    }

    protected virtual void DrawOpaque(PipelineContext pipelineContext)
    {
        DrawingSettings drawingSettings = RenderPipelineUtil.CreateDrawingSettings(pipelineContext, shaderTagIdList,
            SortingCriteria.CommonOpaque);

        FilteringSettings filteringSetting = RenderPipelineUtil.CreateFilteringSettings(pipelineContext, RenderQueueRange.opaque, (int)cullingMask, 9u);
        pipelineContext.context.DrawRenderers(pipelineContext.cullingResults, ref drawingSettings, ref filteringSetting);
    }
    
    protected virtual void DrawTransparent(PipelineContext pipelineContext)
    {
        DrawingSettings drawingSettings = RenderPipelineUtil.CreateDrawingSettings(pipelineContext, shaderTagIdList,
            SortingCriteria.CommonTransparent);
        FilteringSettings filteringSetting = RenderPipelineUtil.CreateFilteringSettings(pipelineContext, RenderQueueRange.transparent, (int)cullingMask, 9u);
        
        pipelineContext.context.DrawRenderers(pipelineContext.cullingResults, ref drawingSettings, ref filteringSetting);
    }


    public void Execute(ProcessStep processStep, PipelineContext pipelineContext)
    {
    }

    public virtual AttributeFlag GetAttributeFlag(PipelineContext pipelineContext)
    {
            return AttributeFlag.None;
    }

   
}
