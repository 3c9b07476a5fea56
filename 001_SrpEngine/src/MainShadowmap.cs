/*
 * Renders the main directional light's cascaded shadow map into one atlas texture and publishes
 * the matrices, split spheres, bias and filtering constants that receiving shaders read. On the
 * camera-render step, CalcShadowIsOpening decides whether shadows run this frame. As a side effect
 * it sizes the atlas and fills csmData with per-cascade matrices and tile offsets. RenderCSM then
 * draws each cascade into its tile, and SetupMainLightShadowReceiverConstants uploads the receiver
 * data. The atlas texture persists across frames in the shadowmap field and is released when
 * shadows turn off or the pipeline is disposed. The static ResolveScreenSpaceShadow later reads
 * the flag stored by Execute through the impl reference and, when it is set, resolves shadows into
 * a screen-space color target.
 */
using UnityEngine;
using UnityEngine.Rendering;

namespace SrpEngine
{
    /// <summary>
    /// Holds per-frame shadow state between Execute and the static ResolveScreenSpaceShadow; the
    /// constructor overwrites the static impl, so the most recently constructed instance is the one
    /// ResolveScreenSpaceShadow reads.
    /// </summary>
    public class MainShadowmap : IExecute
    {
        /// <summary>
        /// Shader property IDs shared by all instances; they stay 0 until the first constructor
        /// call fills them, so receiver constants can only be set after a MainShadowmap exists.
        /// </summary>
        private static class ConstantBuffer
        {
            /// <summary>
            /// Receives the whole per-cascade world-to-shadow matrix array through
            /// SetGlobalMatrixArray.
            /// </summary>
            public static int _WorldToShadow;
            public static int _ShadowParams;
            public static int _CascadeShadowSplitSpheres0;
            public static int _CascadeShadowSplitSpheres1;
            public static int _CascadeShadowSplitSpheres2;
            public static int _CascadeShadowSplitSpheres3;
            /// <summary>
            /// Receives the squared radii of the four split spheres, one per component.
            /// </summary>
            public static int _CascadeShadowSplitSphereRadii;
            public static int _ShadowOffset0;
            public static int _ShadowOffset1;
            public static int _ShadowOffset2;
            public static int _ShadowOffset3;
            /// <summary>
            /// Receives (1/width, 1/height, width, height) of the atlas, and only when soft shadows
            /// are on.
            /// </summary>
            public static int _ShadowmapSize;
            public static int _ScreenShadowIntensity;
        }

        // 不支持 D16 的平台，使用这个阴影图格式。
        private const int k_ShadowmapBufferBits = 16;

        // 静态数据区域
        private static MainShadowmap impl;

        // 状态数据区域。

        // 适用于当前帧的阴影图尺寸。
        int shadowmapWidth;
        /// <summary>
        /// Equals the width except with exactly two cascades, where it is half, because the two
        /// tiles laid out by ExtractDirectionalLightMatrix both sit in row 0.
        /// </summary>
        int shadowmapHeight;

        /// <summary>
        /// 主光源的阴影图句柄。
        /// </summary>
        RenderTargetHandle mainLightShadowmap;

        /// <summary>
        /// 渲染期间使用的阴影图。
        /// </summary>
        RenderTexture shadowmap;

        /// <summary>
        /// CSM 状态数据。
        /// </summary>
        CSMData csmData;

        /// <summary>
        /// 使用屏幕空间阴影吗？
        /// </summary>
        bool isUseScreenShadow;

        /// <summary>
        /// 构造成员。
        /// </summary>
        public MainShadowmap()
        {
            // The static ResolveScreenSpaceShadow reaches instance state only through this
            // reference.
            impl = this;
            ConstantBuffer._WorldToShadow = Shader.PropertyToID("_MainLightWorldToShadow");
            ConstantBuffer._ShadowParams = Shader.PropertyToID("_MainLightShadowParams");
            ConstantBuffer._CascadeShadowSplitSpheres0 = Shader.PropertyToID("_CascadeShadowSplitSpheres0");
            ConstantBuffer._CascadeShadowSplitSpheres1 = Shader.PropertyToID("_CascadeShadowSplitSpheres1");
            ConstantBuffer._CascadeShadowSplitSpheres2 = Shader.PropertyToID("_CascadeShadowSplitSpheres2");
            ConstantBuffer._CascadeShadowSplitSpheres3 = Shader.PropertyToID("_CascadeShadowSplitSpheres3");
            ConstantBuffer._CascadeShadowSplitSphereRadii = Shader.PropertyToID("_CascadeShadowSplitSphereRadii");
            ConstantBuffer._ShadowOffset0 = Shader.PropertyToID("_MainLightShadowOffset0");
            ConstantBuffer._ShadowOffset1 = Shader.PropertyToID("_MainLightShadowOffset1");
            ConstantBuffer._ShadowOffset2 = Shader.PropertyToID("_MainLightShadowOffset2");
            ConstantBuffer._ShadowOffset3 = Shader.PropertyToID("_MainLightShadowOffset3");
            ConstantBuffer._ShadowmapSize = Shader.PropertyToID("_MainLightShadowmapSize");
            ConstantBuffer._ScreenShadowIntensity = Shader.PropertyToID("_ScreenShadowIntensity");
            // Binds the handle to the global texture name that
            // SetupMainLightShadowReceiverConstants later assigns the atlas to.
            this.mainLightShadowmap.Init("_MainLightShadowmapTexture");
            this.csmData = new CSMData();
        }

        /// <summary>
        /// 得到 pass 特性标记。
        /// </summary>
        /// <param name="pipelineContext"></param>
        /// <returns></returns>
        public AttributeFlag GetAttributeFlag(PipelineContext pipelineContext)
        {
            // Screen-space shadows are reported only when shadows are supported, the setting asks
            // for them and the camera is not a UI camera; every other combination yields None.
            if (pipelineContext.shadowSetting.isSupportShadow)
                if (pipelineContext.shadowSetting.useScreenShadow)
                    if (false == pipelineContext.isUIcamera)
                        return AttributeFlag.ScreenShadow;

            return AttributeFlag.None;
        }

        /// <summary>
        /// 执行阴影过程。
        /// </summary>
        /// <param name="pipelineContext"></param>
        public void Execute(ProcessStep processStep, PipelineContext pipelineContext)
        {
            // Only the camera-render and pipeline-dispose steps do work; every other step is
            // ignored.
            if (ProcessStep.CamerRender == processStep)
            {
                // Shadow maps are built only for the main camera or the edit-mode camera; other
                // cameras neither render nor clear shadow state here.
                if (pipelineContext.isMainCamera || pipelineContext.isEditModeCamera)
                {
                    // This check must run before the atlas is allocated, because it also computes
                    // shadowmapWidth and shadowmapHeight and fills csmData.
                    if (false == this.CalcShadowIsOpening(pipelineContext))
                    {
                        // Cleared so that a later ResolveScreenSpaceShadow call in this frame
                        // returns without blitting.
                        this.isUseScreenShadow = false;

                        // 清理阴影相应的 shader 关键词。
                        CommandBuffer cmd = CommandBufferPool.Get("ClearShadowState");
                        // All four shadow keywords are switched off so that receivers stop taking
                        // the shadow paths while no atlas is bound.
                        CoreUtils.SetKeyword(cmd, ShaderKeywordStrings.MainLightShadows, false);
                        CoreUtils.SetKeyword(cmd, ShaderKeywordStrings.MainLightShadowCascades, false);
                        CoreUtils.SetKeyword(cmd, ShaderKeywordStrings.SoftShadows, false);
                        CoreUtils.SetKeyword(cmd, ShaderKeywordStrings.MainLightShadowScreen, false);
                        pipelineContext.context.ExecuteCommandBuffer(cmd);
                        CommandBufferPool.Release(cmd);

                        // 如果有阴影图，就回收掉阴影图。
                        if (null != this.shadowmap)
                        {
                            RenderTexture.ReleaseTemporary(this.shadowmap);
                            this.shadowmap = null;
                        }
                        return;
                    }

                    // 记录是否使用屏幕空间阴影.
                    this.isUseScreenShadow = pipelineContext.shadowSetting.useScreenShadow;

                    // A new size or cascade layout needs a new atlas.
                    if (null != this.shadowmap && (this.shadowmap.width != this.shadowmapWidth || this.shadowmap.height != this.shadowmapHeight))
                    {
                        RenderTexture.ReleaseTemporary(this.shadowmap);
                        this.shadowmap = null;
                    }
                    // 获得阴影图
                    if (null == this.shadowmap)
                    {
                        // 使用当前计算最合适的尺寸。
                        this.shadowmap = ShadowUtils.GetTemporaryShadowTexture(
                            this.shadowmapWidth, this.shadowmapHeight, MainShadowmap.k_ShadowmapBufferBits);
                    }

                    // 创建 main shadowmap 的 RT
                    RenderTarget.Instance.PushColorRt(pipelineContext,
                        this.shadowmap, RenderBufferAction.ColorLoadStoreClearAll);

                    // 执行渲染操作
                    this.RenderCSM(pipelineContext);

                    // 结束渲染 main shadowmap
                    // 注意：需要设置 false，主要是防止恢复到默认 RenderTarget。
                    RenderTarget.Instance.Pop(pipelineContext, false);

                    // 恢复脚本中使用的 UNITY_MATRIX_V 和 UNITY_MATRIX_P。
                    Camera cam = pipelineContext.camera;
                    // RenderCSM leaves the last cascade's view and projection matrices bound, so
                    // the camera's own matrices are restored before later passes draw.
                    CommandBuffer cmd2 = CommandBufferPool.Get();
                    cmd2.SetViewProjectionMatrices(cam.worldToCameraMatrix, cam.projectionMatrix);
                    pipelineContext.context.ExecuteCommandBuffer(cmd2);
                    CommandBufferPool.Release(cmd2);
                }
            }
            else if (ProcessStep.PipelineDispose == processStep)
            {
                // 如果有阴影图，就回收掉阴影图。
                if (null != this.shadowmap)
                {
                    RenderTexture.ReleaseTemporary(this.shadowmap);
                    this.shadowmap = null;
                }
            }
        }

        /// <summary>
        /// 计算解算阴影开关状态。
        /// </summary>
        /// <param name="pipelineContext"></param>
        bool CalcShadowIsOpening(PipelineContext pipelineContext)
        {
            // Returns false on the first failed condition; an early return leaves the atlas size
            // and csmData as they were after the last successful frame.
            if (false == pipelineContext.shadowSetting.isSupportShadow)
                return false;

            // Only the first camera render of the frame (index 0) computes shadows.
            if (pipelineContext.cameraRenderIndex > 0)
                return false;

            // 没有主光源的情况，不解算阴影。
            if (-1 == pipelineContext.mainLightIndex)
                return false;

            // 无法得到主光源，也不解算
            VisibleLight spotShadowLight = pipelineContext.visibleLights[pipelineContext.mainLightIndex];
            // Only a directional main light with shadows enabled is handled; a spot or point main
            // light returns false.
            Light light = spotShadowLight.light;
            if (LightType.Directional != light.type || LightShadows.None == light.shadows)
                return false;

            // 没有阴影投射者时，也不解算
            Bounds bounds;
            // The bounds value itself is not used; only the presence of shadow casters matters.
            if (false == pipelineContext.cullingResults.GetShadowCasterBounds(
                pipelineContext.mainLightIndex, out bounds))
            {
                return false;
            }

            // Feeds the atlas height choice, the tile size and the matrix extraction below.
            int shadowCascadeCount = pipelineContext.shadowSetting.GetCascadesCount();

            // 计算适用于当前帧的阴影图尺寸。
            int shadowResolution = pipelineContext.shadowSetting.GetShadowmapResoulution();
            // With a resolution of 2048, two cascades give a 2048x1024 atlas and any other count
            // gives 2048x2048.
            this.shadowmapWidth = shadowResolution;
            this.shadowmapHeight = (shadowCascadeCount == 2) ?
                shadowResolution >> 1 : shadowResolution;

            // 根据阴影图尺寸得到最大的分块阴影图尺寸
            int shadowSliceResolution = ShadowUtils.GetMaxTileResolutionInAtlas(
                shadowResolution, shadowResolution, shadowCascadeCount);

            // 解算 cascade shadow 矩阵
            if (false == this.ExtractDirectionalLightMatrix(pipelineContext, light, shadowSliceResolution))
                return false;

            return true;
        }

        /// <summary>
        /// 渲染 CSM 阴影图。
        /// </summary>
        void RenderCSM(PipelineContext pipelineContext)
        {
            // Assumes CalcShadowIsOpening succeeded this frame, so mainLightIndex is valid and
            // csmData holds current matrices.
            VisibleLight shadowLight = pipelineContext.visibleLights[pipelineContext.mainLightIndex];
            // One drawing-settings object is reused for all cascades; only its split data changes
            // per cascade.
            var settings = new ShadowDrawingSettings(pipelineContext.cullingResults, pipelineContext.mainLightIndex);

            int cascadeCount = pipelineContext.shadowSetting.GetCascadesCount();

            for (int cascadeIndex = 0; cascadeIndex < cascadeCount; ++cascadeIndex)
            {
                CommandBuffer cmd = CommandBufferPool.Get("Render Main Shadowmap");

                // 刷新级联信息
                ShadowSplitData splitData = settings.splitData;
                // The culling sphere computed in ExtractDirectionalLightMatrix limits which
                // casters DrawShadows draws for this cascade.
                splitData.cullingSphere = this.csmData.cascadeSplitDistances[cascadeIndex];
                settings.splitData = splitData;
                ShadowSliceData shadowSliceData = this.csmData.slicesDatas[cascadeIndex];

                // 生成每个级联阴影图的 shadow bias。
                Vector4 shadowBias = this.GetShadowBias(pipelineContext,
                    shadowLight.light, shadowSliceData);

                // 设置深度偏移参数。
                cmd.SetGlobalVector("_ShadowBias", shadowBias);

                // 设置方向光参数
                Vector3 lightDirection = -shadowLight.localToWorldMatrix.GetColumn(2);
                // The third column of the local-to-world matrix is the light's forward axis;
                // negating it gives the direction towards the light, and w = 0 marks it as a
                // direction.
                cmd.SetGlobalVector("_LightDirection", 
                    new Vector4(lightDirection.x, lightDirection.y, lightDirection.z, 0));

                // 设置视口，和剪切。减少点虚。
                cmd.SetViewport(new Rect(shadowSliceData.offsetX,
                    shadowSliceData.offsetY, shadowSliceData.resolution, 
                    shadowSliceData.resolution));
                // The scissor is inset by 4 pixels on every side of the tile. For example, a 1024
                // tile at (1024, 0) is drawn only inside a 1016-pixel square starting at (1028,
                // 4), which leaves a border DrawShadows never writes for this cascade.
                cmd.EnableScissorRect(new Rect(
                    shadowSliceData.offsetX + 4,
                    shadowSliceData.offsetY + 4, shadowSliceData.resolution - 8,
                    shadowSliceData.resolution - 8));

                // These are the matrices DrawShadows renders with; Execute restores the camera's
                // matrices afterwards.
                cmd.SetViewProjectionMatrices(
                    shadowSliceData.viewMatrix,
                    shadowSliceData.projectionMatrix);

                // 执行设置命令。
                pipelineContext.context.ExecuteCommandBuffer(cmd);

                // 清空已执行的命令
                cmd.Clear();

                // 渲染阴影投射网格
                shadowLight.light.renderingLayerMask = (int)pipelineContext.shadowSetting.renderingLayerMask;
                // The light component's rendering layer mask is overwritten from the shadow
                // setting on every cascade, and this test makes DrawShadows skip renderers whose
                // rendering layer mask does not match it.
                settings.useRenderingLayerMaskTest = true;
                // DrawShadows is issued on the context directly, so the setup commands have to be
                // executed first, and the scissor disable is queued after it.
                pipelineContext.context.DrawShadows(ref settings);

                // 恢复视口设置
                cmd.DisableScissorRect();

                // 提交命令
                pipelineContext.context.ExecuteCommandBuffer(cmd);
                CommandBufferPool.Release(cmd);
            }

            // 配置所使用的阴影图。
            CommandBuffer cmd2 = CommandBufferPool.Get("Render Receive");
            // The atlas-sampling keyword is on only without screen-space shadows; the screen
            // keyword stays off here until ResolveScreenSpaceShadow enables it.
            CoreUtils.SetKeyword(cmd2, ShaderKeywordStrings.MainLightShadows, false == this.isUseScreenShadow);
            CoreUtils.SetKeyword(cmd2, ShaderKeywordStrings.MainLightShadowScreen, false);
            // The cascade keyword is on only with more than one cascade.
            CoreUtils.SetKeyword(cmd2, ShaderKeywordStrings.MainLightShadowCascades,
                pipelineContext.shadowSetting.GetCascadesCount() > 1);

            SetupMainLightShadowReceiverConstants(pipelineContext, cmd2, shadowLight);

            pipelineContext.context.ExecuteCommandBuffer(cmd2);
            CommandBufferPool.Release(cmd2);
        }

        /// <summary>
        /// 设置管线的 shadow 接受者参数。
        /// </summary>
        /// <param name="cmd"></param>
        /// <param name="shadowLight"></param>
        void SetupMainLightShadowReceiverConstants(PipelineContext pipelineContext, 
            CommandBuffer cmd, VisibleLight shadowLight)
        {
            Light light = shadowLight.light;

            // Cascade 光源的矩阵.
            int shadowCascadeCount = pipelineContext.shadowSetting.GetCascadesCount();
            // When there are several cascades, shadowTransform already includes the tile offset
            // and scale applied in ExtractDirectionalLightMatrix.
            for (int i = 0; i < shadowCascadeCount; ++i)
                this.csmData.mainLightShadowMatrices[i] = 
                    this.csmData.slicesDatas[i].shadowTransform;

            // 我们要支持 CSM_MAX_CASCADES 个矩阵数据。
            // 防止上一帧数据造成当前帧影响，置空后面多余的矩阵。
            Matrix4x4 noneMatrix = Matrix4x4.zero;
            noneMatrix.m22 = SystemInfo.usesReversedZBuffer ? 1.0f : 0.0f;
            for (int i = shadowCascadeCount; 
                i <= this.csmData.slicesDatas.Length; ++i)
            {
                this.csmData.mainLightShadowMatrices[i] = noneMatrix;
            }

            // 设置阴影图坐标转换矩阵
            cmd.SetGlobalTexture(this.mainLightShadowmap.id, this.shadowmap);
            // Every array entry is uploaded, including the padded ones, so shaders always receive
            // the full array length.
            cmd.SetGlobalMatrixArray(ConstantBuffer._WorldToShadow, this.csmData.mainLightShadowMatrices);

            // 设置阴影强度。
            cmd.SetGlobalVector(ConstantBuffer._ShadowParams,
                new Vector4(light.shadowStrength, 0.0f, 0.0f, 0.0f));

            // Cascade 球参数设置。
            if (1 < shadowCascadeCount)
            {
                // Each sphere holds its centre in xyz and its radius in w, as returned by the
                // culling step.
                cmd.SetGlobalVector(ConstantBuffer._CascadeShadowSplitSpheres0, this.csmData.cascadeSplitDistances[0]);
                cmd.SetGlobalVector(ConstantBuffer._CascadeShadowSplitSpheres1, this.csmData.cascadeSplitDistances[1]);
                cmd.SetGlobalVector(ConstantBuffer._CascadeShadowSplitSpheres2, this.csmData.cascadeSplitDistances[2]);
                cmd.SetGlobalVector(ConstantBuffer._CascadeShadowSplitSpheres3, this.csmData.cascadeSplitDistances[3]);
                // Radii are squared per component; for example, a radius of 20 becomes 400.
                cmd.SetGlobalVector(ConstantBuffer._CascadeShadowSplitSphereRadii, 
                    new Vector4(this.csmData.cascadeSplitDistances[0].w * this.csmData.cascadeSplitDistances[0].w,
                                this.csmData.cascadeSplitDistances[1].w * this.csmData.cascadeSplitDistances[1].w,
                                this.csmData.cascadeSplitDistances[2].w * this.csmData.cascadeSplitDistances[2].w,
                                this.csmData.cascadeSplitDistances[3].w * this.csmData.cascadeSplitDistances[3].w));
            }

            // 机型降级时也需要设置阴影偏移参数。
            if (pipelineContext.shadowSetting.isSupportSoftShadow
                && light.shadows == LightShadows.Soft)
            {
                // These are the texel sizes of the atlas; a width of 2048 gives 1/2048 ≈ 0.000488
                // and a half texel of ≈ 0.000244.
                float invShadowAtlasWidth = 1.0f / this.shadowmapWidth;
                float invShadowAtlasHeight = 1.0f / this.shadowmapHeight;
                float invHalfShadowAtlasWidth = 0.5f * invShadowAtlasWidth;
                float invHalfShadowAtlasHeight = 0.5f * invShadowAtlasHeight;
                // Scales all four offsets; at 1 they are exactly half a texel.
                float softShadowsProp = 1.0f;

                if (Application.isMobilePlatform)
                {
                    // The four offsets are the diagonal half-texel corners (-,-), (+,-), (-,+) and
                    // (+,+) around a sample, and they are uploaded only on mobile platforms.
                    cmd.SetGlobalVector(ConstantBuffer._ShadowOffset0, new Vector4(-invHalfShadowAtlasWidth * softShadowsProp, -invHalfShadowAtlasHeight * softShadowsProp, 0.0f, 0.0f));
                    cmd.SetGlobalVector(ConstantBuffer._ShadowOffset1, new Vector4(invHalfShadowAtlasWidth * softShadowsProp, -invHalfShadowAtlasHeight * softShadowsProp, 0.0f, 0.0f));
                    cmd.SetGlobalVector(ConstantBuffer._ShadowOffset2, new Vector4(-invHalfShadowAtlasWidth * softShadowsProp, invHalfShadowAtlasHeight * softShadowsProp, 0.0f, 0.0f));
                    cmd.SetGlobalVector(ConstantBuffer._ShadowOffset3, new Vector4(invHalfShadowAtlasWidth * softShadowsProp, invHalfShadowAtlasHeight * softShadowsProp, 0.0f, 0.0f));
                }

                cmd.SetGlobalVector(ConstantBuffer._ShadowmapSize, new Vector4(
                    invShadowAtlasWidth, invShadowAtlasHeight,
                    (float)this.shadowmapWidth, (float)this.shadowmapHeight));

                // 设置 soft shadow keyword
                CoreUtils.SetKeyword(cmd, ShaderKeywordStrings.SoftShadows, true);
            }
            else
            {
                // Soft shadows are off when the setting does not support them or when the light
                // uses hard shadows.
                CoreUtils.SetKeyword(cmd, ShaderKeywordStrings.SoftShadows, false);
            }
        }

        /// <summary>
        /// 解算方向光的阴影渲染矩阵。
        /// </summary>
        /// <param name="lightIndex"></param>
        bool ExtractDirectionalLightMatrix(PipelineContext pipelineContext, Light light, int shadowResolution)
        {
            // 总级联数
            int cascadeCount = pipelineContext.shadowSetting.GetCascadesCount();

            // 取得场景阴影配置参数。
            PipelineShadowSetting shadowSetting = pipelineContext.shadowSetting;

            // Each cascade's matrices and culling sphere are computed independently; the first
            // failure aborts, and CalcShadowIsOpening then turns shadows off for the frame.
            for (int cascadeIndex = 0; cascadeIndex < cascadeCount; ++cascadeIndex)
            {
                // Cascades beyond the capacity of slicesDatas are skipped and do not cause a
                // failure.
                if (cascadeIndex < this.csmData.slicesDatas.Length)
                {
                    ShadowSliceData shadowSliceData = this.csmData.slicesDatas[cascadeIndex];

                    // 解算渲染矩阵。
                    Vector3 shadowSplitInfo = new Vector3(
                        shadowSetting.csSplit1 * 0.01f,
                        shadowSetting.csSplit2 * 0.01f,
                        shadowSetting.csSplit3 * 0.01f);

                    // The split settings are percentages, so csSplit1 = 10 becomes a split ratio
                    // of 0.1.
                    if (false == pipelineContext.cullingResults.ComputeDirectionalShadowMatricesAndCullingPrimitives(
                        pipelineContext.mainLightIndex,
                        cascadeIndex,
                        cascadeCount,
                        shadowSplitInfo,
                        shadowResolution,
                        light.shadowNearPlane,
                        out shadowSliceData.viewMatrix,
                        out shadowSliceData.projectionMatrix,
                        out ShadowSplitData shadowSplitData))
                    {
                        return false;
                    }

                    // The culling sphere is kept both for caster culling in RenderCSM and for the
                    // split-sphere constants.
                    this.csmData.cascadeSplitDistances[cascadeIndex] = shadowSplitData.cullingSphere;
                    // Tiles form a 2x2 grid: index 0 at (0,0), 1 at (res,0), 2 at (0,res) and 3 at
                    // (res,res); with a res of 1024, cascade 3 starts at (1024, 1024).
                    shadowSliceData.offsetX = (cascadeIndex % 2) * shadowResolution;
                    shadowSliceData.offsetY = (cascadeIndex / 2) * shadowResolution;
                    shadowSliceData.resolution = shadowResolution;
                    // Maps world space into this cascade's shadow texture space.
                    shadowSliceData.shadowTransform = ShadowUtils.GetShadowTransform(
                        shadowSliceData.projectionMatrix,
                        shadowSliceData.viewMatrix);

                    // If we have shadow cascades baked into the atlas we bake cascade transform
                    // in each shadow matrix to save shader ALU and L/S
                    if (1 < cascadeCount)
                    {
                        // With more than one cascade, the transform is remapped into this tile
                        // using the atlas size that CalcShadowIsOpening set before calling this
                        // method.
                        ShadowUtils.ApplySliceTransform(shadowSliceData, 
                            this.shadowmapWidth, this.shadowmapHeight);
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// 解算阴影的纠正偏移参数。
        /// </summary>
        /// <param name="lightIndex"></param>
        /// <returns></returns>
        Vector4 GetShadowBias(
            PipelineContext pipelineContext,
            Light light,
            ShadowSliceData shadowSliceData)
        {               
            // For an orthographic projection m00 is 2 / width, so this gives the world-space size
            // of one shadow texel; for example, m00 = 0.02 and a resolution of 1024 give 100 /
            // 1024 ≈ 0.098.
            float frustumSize = 2.0f / shadowSliceData.projectionMatrix.m00 / shadowSliceData.resolution;
            // Both biases scale with the texel size, so coarser cascades get larger offsets; both
            // are negated before upload.
            float depthBias = -pipelineContext.shadowSetting.shadowDepthBias * frustumSize;
            float normalBias = -pipelineContext.shadowSetting.shadowNormalBias * frustumSize;

            return new Vector4(depthBias, normalBias, 0.0f, 0.0f);
        }

        /// <summary>
        /// 解算屏幕空间阴影。
        /// </summary>
        /// <param name="pipelineContext"></param>
        public static void ResolveScreenSpaceShadow(PipelineContext pipelineContext)
        {
            // Reads the flag that Execute set for the current camera; it is false whenever shadows
            // were turned off, and then no blit happens.
            if (false == impl.isUseScreenShadow)
                return;

            // 取得场景阴影配置参数。
            PipelineShadowSetting shadowSetting = pipelineContext.shadowSetting;

            // 解算屏幕空间的阴影
            CommandBuffer cmd = CommandBufferPool.Get("ResolveScreenSpaceShadow");
            RenderTextureDescriptor desc = RenderTextures.GetColorRtDescriptor(
                pipelineContext, RtDimensionSize.Full, false);
            desc.colorFormat = RenderTextures.GetRenderTextureFormat(ColorRtForamt.Default, false);

            // The source is the currently active color target, and the destination is the next
            // intermediate color target from RenderTarget.
            RenderTargetIdentifier src = RenderTarget.Instance.GetActiveColorRT();
            RenderTexture dst = RenderTarget.Instance.NextIntermediateColorRT(
                pipelineContext, RenderBufferAction.ColorOnlyStore);

            Shader shader = RenderPipelineUtil.TryUseRuntimeShaderOrEditorShader(
                shadowSetting.screenShadowShader);
            Material material = pipelineContext.TryGetSharedMaterial(shader);

            // The camera's inverse view-projection matrix is handed to the screen shadow material
            // as unity_MatrixInvVP.
            Matrix4x4 invVp = CameraUtility.GetGpuInvVpMatrix(pipelineContext.camera, true);

            // The shadows-off branch of Execute and RenderCSM set this keyword back to false on
            // later frames.
            CoreUtils.SetKeyword(cmd, ShaderKeywordStrings.MainLightShadowScreen, true);
            cmd.SetGlobalFloat(ConstantBuffer._ScreenShadowIntensity, shadowSetting.screenShadowIntensity);
            cmd.SetGlobalMatrix("unity_MatrixInvVP", invVp);
            cmd.Blit(src, dst, material);
            pipelineContext.context.ExecuteCommandBuffer(cmd);
            CommandBufferPool.Release(cmd);

            // 刷新 RT 绑定状态。
            RenderTarget.Instance.RevertRenderTarget(pipelineContext);
        }
    }
}
