/*
 * Prepares a mesh renderer for shader-driven playback. PlayParticle takes a mesh from
 * ParticleMeshPool for the chosen topology and count, resets timing and visibility the same way
 * MeshParticleRenderer does, and writes an atlas texture and animation vectors onto the shared
 * material. Update and UpdateParticle have empty bodies. After PlayParticle, the CPU side changes
 * only the play state and the RendererVisibles switch through the play, pause, resume and stop
 * calls.
 */
using System;
using UnityEngine;
using UnityEngine.Rendering;
using SrpEngine.WebGL;
namespace SrpEngine.Particle {
    [ExecuteInEditMode]
    [RequireComponent(typeof(MeshFilter), typeof(MeshRenderer))]
    public class MulParticleRenderer : MonoBehaviour { // 这个GPU主要就是用来渲染白板cs粒子
        [Header("基础网格类型")]
        public ParticleMeshTopologyType meshType = ParticleMeshTopologyType.Quad;
        [Header("发射器类型")]
        public ShapeType shape = ShapeType.Cone;
        [Header("发射器半径")]
        public float emitterRadius = 1;
        [Header("发射器角度")]
        public float emitterAngle = 25;

        public int maxParticleCount = 10;
        public Vector3 startLocalPos = Vector3.zero;
        public Vector3 startLocalEuler = Vector3.zero;
        public Vector3 startLocalScale = Vector3.one;
        public bool isLocal;
        public bool isLoop;
        public float duration = 5f;
        public float particleDuration = 1f;
        public int rateOverTime = 10;
        public float startTime;
        public float startDelay;
        [NonSerialized] public float delayPassTime;
        [NonSerialized] public float passTime;
        public float simulationSpeed = 1f;
        public bool forceInvisiblesUpdate = false;
        
        private Vector3 blockLocalScale = Vector3.zero;
        private Vector4 blockSheetData = Vector4.zero;
        private Vector4 blockUV0_ZW = new Vector4(-1, 0, 0, 0);
        private Color blockVertColor = Color.black;

        [NonSerialized] public ParticleType particleType;
        [NonSerialized] public ParticlePlayState playState;
        [NonSerialized] public ParticlePlayState lastState;
        
        [NonSerialized] public bool enableVertColor;
        [NonSerialized] public bool enableMatrix;
        [NonSerialized] public ColorGradient vertColor;
        [NonSerialized] public Move moveParticles;
        [NonSerialized] public Rotation rotationParticles;
        [NonSerialized] public Scale scaleParticles;
        [NonSerialized] public UVAnimation uvAnimation;
        [NonSerialized] public UV0ZWAnimation uv0ZWAnimation;
        
        private MeshFilter meshFilter;
        private MeshRenderer meshRenderer;
        private MaterialPropertyBlock propertyBlock;
        private float simulationFrameRateTime;

        public Texture2D mulParticleTex; // 白版cs粒子图集
        public Vector4 mulParticleSize; // 图集中每个小图的尺寸(xy)和cs粒子一维数组的长度(zw)
        public Vector4 animInfo1; // xy:4个角点的时间点(0-1)zw:粒子播放的时长(让粒子尾巴拉伸)
        public Vector4 animInfo2; 

        public ParticlePlayState GetPlayState => playState;

        public MeshRenderer GetMeshRenderer => meshRenderer;

        public void PlayParticle(){
            // Each play fetches a mesh for meshType and maxParticleCount and assigns it through
            // meshFilter.mesh. OnEnable must have set meshFilter before this runs.
            var mesh = ParticleMeshPool.Instance.CreateParticleMesh(meshType, maxParticleCount);
            meshFilter.mesh = mesh;
            delayPassTime = 0;
            simulationFrameRateTime = 0;
            var modTime = startTime % duration;
            passTime = modTime;
            simulationSpeed = 1;

            if (!isLocal)
            {
                startLocalPos = transform.position;
                startLocalEuler = transform.eulerAngles;
                // World mode captures lossyScale here, where MeshParticleRenderer captures
                // localScale.
                startLocalScale = transform.lossyScale;
            }
                        
            if(startDelay > 0){
                RendererVisibles.SetForceRenderingOff(meshRenderer, true, RendererVisibles.RenderingReason.MeshParticle);
                playState = ParticlePlayState.Waiting;
            }
            else{
                playState = ParticlePlayState.Playing;
                RendererVisibles.SetForceRenderingOff(meshRenderer, false, RendererVisibles.RenderingReason.MeshParticle);
            }
            
            SetMaterial();
        }
        public void PauseParticle () {
            // The guard keeps a second pause from overwriting lastState with Pause.
            if (playState == ParticlePlayState.Pause) return;
            lastState = playState;
            playState = ParticlePlayState.Pause;
        }
        public void ResumeParticle () {
            playState = lastState;
        }
        public void StopParticle(){
            playState = ParticlePlayState.Stop;
            RendererVisibles.SetForceRenderingOff(meshRenderer, true, RendererVisibles.RenderingReason.MeshParticle);
            passTime = 0;
        }
        private void OnDestroy()
        {
            // Clears meshFilter.mesh so the filter no longer refers to the pooled mesh, then
            // unregisters the renderer.
            if(meshFilter != null)
            {
                meshFilter.mesh = null;
            }

            RendererVisibles.UnRegister(meshRenderer);
        }

        /// <summary>
        /// Resets to Stop, caches the components on the first enable, hides the renderer and
        /// restarts through PlayParticle, which needs meshFilter to be set here.
        /// </summary>
        private void OnEnable(){
            playState = ParticlePlayState.Stop;
            particleType = ParticleType.Mesh;
            if (meshFilter == null) {
                meshFilter = GetComponent<MeshFilter>();
            }
            if (meshRenderer == null) {
                meshRenderer = GetComponent<MeshRenderer>();
                meshRenderer.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
                meshRenderer.receiveShadows = false;
                meshRenderer.lightProbeUsage = LightProbeUsage.Off;
                meshRenderer.reflectionProbeUsage = ReflectionProbeUsage.Off;
            }
            RendererVisibles.SetForceRenderingOff(meshRenderer, true, RendererVisibles.RenderingReason.MeshParticle);

            PlayParticle();
        }
        public void Update(){
        }
         /// <summary>
         /// Writes to sharedMaterial, so every renderer using that material gets these values and
         /// the most recent call wins. It returns early when the renderer, its material or the
         /// atlas is missing.
         /// </summary>
         private void SetMaterial()
        {
            if (meshRenderer == null || meshRenderer.sharedMaterial == null || mulParticleTex == null)
            {
                return;
            }

            var time = Time.time;
            var mat = meshRenderer.sharedMaterial;
            mat.SetTexture(GPUParticleShaderID.mulParticleTexID, mulParticleTex);
            mat.SetVector(GPUParticleShaderID.mulParticleSizeID, mulParticleSize);
            mat.SetVector(GPUParticleShaderID.animInfo1ID, animInfo1);
            // animInfo2 is repacked: x stays in x, y moves to z, and the Time.time at play goes
            // into y. That value is taken when PlayParticle runs, before any startDelay has
            // passed.
            mat.SetVector(GPUParticleShaderID.animInfo2ID, new Vector4(animInfo2.x, time, animInfo2.y, 0));
        }

        private void UpdateParticle(float deltaTime) {
        }
    }
}
