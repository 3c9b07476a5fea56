/*
 * Plays a time-driven animation on one mesh renderer. A play state machine advances elapsed time
 * at a throttled step rate, and the normalised progress drives position, rotation and scale
 * offsets, a vertex colour gradient and UV vectors. Play, pause, resume and stop change the state.
 * Update passes frame time to UpdateParticle, which advances time first and recomputes properties
 * only while playing and visible. Animation modules are built in SetSerializedData from a flag
 * mask and id-tagged value arrays. Colour, UV and billboard values reach the shader through
 * per-renderer material property blocks, and visibility is switched through RendererVisibles.
 */
using System;
using UnityEngine;
using UnityEngine.Rendering;
using SrpEngine.WebGL;
using Unity.Mathematics;
namespace SrpEngine.Particle {
    /// <summary>
    /// ExecuteInEditMode makes OnEnable and Update also run in the editor, so the effect can be
    /// previewed there.
    /// </summary>
    [ExecuteInEditMode]
    [RequireComponent (typeof (MeshFilter), typeof (MeshRenderer)) ]
    public class MeshParticleRenderer : MonoBehaviour {//Mesh模式的粒子播放 
        public bool isLocal;
        /// <summary>
        /// Lower bound for simulationSpeed. At 1/60 the step interval 1/(speed*60) becomes one
        /// second, so time still advances about once per second at most.
        /// </summary>
        private readonly float minSimulationSpeed = 1f / 60f;
        public Color color = Color.white;
        public Vector3 startLocalPos = Vector3.zero;
        public Vector3 startLocalEuler = Vector3.zero;
        public Vector3 startLocalScale = Vector3.one;
        public bool isLoop;
        public float duration = 20.0f;
        /// <summary>
        /// PlayParticle starts at startTime modulo duration, so startTime 25 with duration 20
        /// starts 5 seconds into the cycle.
        /// </summary>
        public float startTime;
        /// <summary>
        /// Seconds spent in Waiting, with rendering forced off, before Playing begins. Zero or less
        /// goes straight to Playing.
        /// </summary>
        public float startDelay;
        [NonSerialized] public float delayPassTime;
        [NonSerialized] public float passTime;
        /// <summary>
        /// Only changes how often a step happens, not how fast time runs. Each step adds the real
        /// time accumulated since the last step, and PlayParticle resets the speed to 1.
        /// </summary>
        public float simulationSpeed = 1f;
        public bool enableBillBoard = false;
        /// <summary>
        /// When true, properties are recomputed even while no camera sees the renderer. Time
        /// advances either way.
        /// </summary>
        public bool forceInvisiblesUpdate = false;

        /// <summary>
        /// Last values pushed to the property block. UpdateTrs, UpdateUV and UpdateVertColor
        /// compare against these and skip the call when nothing changed.
        /// </summary>
        private Vector3 blockLocalScale = Vector3.zero;
        private Vector3 blockLocalRot = Vector3.zero;
        private Vector4 blockSheetData = Vector4.zero;
        /// <summary>
        /// x = -1 differs from the zero vector that UpdateUV computes without a module, so the
        /// first UpdateUV always sends uv0_ZW.
        /// </summary>
        private Vector4 blockUV0_ZW = new Vector4(-1, 0, 0, 0);
        private bool materialDirty = false;
        /// <summary>
        /// Set in OnEnable to the inverse of enableBillBoard and passed to every
        /// MaterialPropertyBlocks call. Billboard renderers therefore pass false, and their block
        /// also carries this renderer's instance ID in scale.w.
        /// </summary>
        private bool sharedBlock = false;
        /// <summary>
        /// The near-zero red differs from the white default colour, so the first UpdateVertColor
        /// sends the colour even when no gradient is used.
        /// </summary>
        private Color blockVertColor = new Color(0.0001f, 0, 0, 1);

        [NonSerialized] public ParticleType particleType;
        [NonSerialized] public ParticlePlayState playState;//播放状态
        /// <summary>
        /// PauseParticle saves the state here, and ResumeParticle restores it.
        /// </summary>
        [NonSerialized] public ParticlePlayState lastState;//上一个状态

        [NonSerialized] public ColorGradient vertColor;
        [NonSerialized] public Move moveParticles;
        [NonSerialized] public Rotation rotationParticles; 
        [NonSerialized] public Scale scaleParticles;
        [NonSerialized] public UVAnimation uvAnimation;
        [NonSerialized] public UV0ZWAnimation uv0ZWAnimation;
        
        /// <summary>
        /// Bit mask that SetSerializedData tests against the GPUParticlePropertyID.ENABLE_* flags
        /// to decide which animation modules to create.
        /// </summary>
        public int enableParticleFunc; // 粒子功能

        /// <summary>
        /// Id-tagged values read by SetSerializedData. The hundreds digit of an id picks the
        /// module: 1 move, 2 rotation, 3 scale, 4 UV sheet, 5 UV0 ZW. Gradient id 1 sets the colour
        /// gradient.
        /// </summary>
        public ParticleIntValue[] intValueArray;
        public ParticleFloatValue[] floatValueArray;
        public ParticleVector4Value[] vector4ValueArray;
        public ParticleVector3IntValue[] vertor3IntValueArray;
        public ParticleAnimCurveValue[] animCurveValueArray;
        public ParticleGradientValue[] gradientValueArray;

        private MeshRenderer meshRenderer;
        private float simulationFrameRateTime;

        public ParticlePlayState GetPlayState => playState;

        public MeshRenderer GetMeshRenderer => meshRenderer;
        /// <summary>
        /// Modules are rebuilt from the serialized arrays only when GetIsAssetBundle reports true.
        /// Otherwise the module fields keep whatever other code assigns, and a null module is
        /// skipped by the Update* methods.
        /// </summary>
        private void Awake() {
            if (SystemInfos.GetIsAssetBundle()) {
                SetSerializedData();
            }
        }
        /// <summary>
        /// Resets the counters, then pushes properties once so the start pose is applied even
        /// during a delay. A zero duration turns the modulo, and therefore Progress, into NaN.
        /// </summary>
        public void PlayParticle() {
            delayPassTime = 0;
            simulationFrameRateTime = 0;
            var modTime = startTime % duration;
            passTime = modTime;
            simulationSpeed = 1;
            // In world mode the current world position and rotation, with the local scale, become
            // the base that the animation offsets add to, and it is captured again on each play.
            if (!isLocal) {
                startLocalPos = transform.position;
                startLocalEuler = transform.eulerAngles;
                startLocalScale = transform.localScale;
            }

            // With a delay the renderer stays hidden, and UpdateTime switches to Playing once
            // delayPassTime reaches startDelay.
            if (startDelay > 0) {
                RendererVisibles.SetForceRenderingOff(meshRenderer, true, RendererVisibles.RenderingReason.MeshParticle);
                playState = ParticlePlayState.Waiting;
            }
            else {
                playState = ParticlePlayState.Playing;
                RendererVisibles.SetForceRenderingOff(meshRenderer, false, RendererVisibles.RenderingReason.MeshParticle);
            }
            UpdateProperty();
        }
        public void PauseParticle () {
            // The early return stops a second pause from overwriting lastState with Pause, which
            // would make ResumeParticle do nothing.
            if (playState == ParticlePlayState.Pause) return;
            lastState = playState;
            playState = ParticlePlayState.Pause;
        }
        public void ResumeParticle () {
            playState = lastState;
        }
        /// <summary>
        /// Hides the renderer and rewinds time. The transform and property block keep their last
        /// values until the next PlayParticle.
        /// </summary>
        public void StopParticle(){
            playState = ParticlePlayState.Stop;
            RendererVisibles.SetForceRenderingOff(meshRenderer, true, RendererVisibles.RenderingReason.MeshParticle);
            passTime = 0;
        }
        private void OnDestroy()
        {
            // Removes the renderer from both registries that the visibility and property block
            // calls use.
            RendererVisibles.UnRegister(meshRenderer);
            MaterialPropertyBlocks.UnRegister(meshRenderer);
        }

        /// <summary>
        /// Every enable resets to Stop, hides the renderer and calls PlayParticle, so re-enabling
        /// restarts the effect from startTime. Shadow and probe settings are applied only on the
        /// first enable, while meshRenderer is still unset.
        /// </summary>
        private void OnEnable(){
            sharedBlock = !enableBillBoard;
            playState = ParticlePlayState.Stop;
            particleType = ParticleType.Mesh;
            if (meshRenderer == null) {
                meshRenderer = GetComponent<MeshRenderer>();
                meshRenderer.shadowCastingMode = ShadowCastingMode.Off;
                meshRenderer.receiveShadows = false;
                meshRenderer.lightProbeUsage = LightProbeUsage.Off;
                meshRenderer.reflectionProbeUsage = ReflectionProbeUsage.Off;
            }
            RendererVisibles.SetForceRenderingOff(meshRenderer, true, RendererVisibles.RenderingReason.MeshParticle);
            
            PlayParticle();
        }
        public void Update(){
            UpdateParticle(Time.deltaTime);
        }
        public void MaterialDirty() {
        }

        private void UpdateParticle(float deltaTime) {
            if (playState != ParticlePlayState.Waiting &&
                playState != ParticlePlayState.Playing) {
                return;
            }
            // Keeps the divisor below positive. A zero speed would make the interval infinite, and
            // a negative one would pass every frame.
            if (simulationSpeed <= minSimulationSpeed) {
                simulationSpeed = minSimulationSpeed;
            }
            simulationFrameRateTime += deltaTime;
            // Example: at speed 1 the interval is 1/60 s. At 30 fps every frame passes this check
            // and UpdateTime receives the whole 0.033 s, so elapsed time matches real time.
            if (simulationFrameRateTime < 1f / (simulationSpeed * 60f)) {
                return;
            }
            
            // Time advances before the visibility check, so hidden effects still progress and
            // Waiting can turn into Playing.
            UpdateTime(simulationFrameRateTime);
            simulationFrameRateTime = 0;

            bool visible = forceInvisiblesUpdate || meshRenderer.isVisible;
            // Skips property work while Waiting, while forced off or while not visible. The pose
            // is recomputed from Progress on the next visible step, so no animation state is lost.
            if (playState != ParticlePlayState.Playing || meshRenderer.forceRenderingOff || !visible) {
                return;
            }
            UpdateProperty();
        }



        private void UpdateProperty() {
            UpdateTrs();
            UpdateVertColor();
            UpdateUV();
        }

        /// <summary>
        /// Position within one cycle, from 0 to 1. After a non-looping finish passTime is clamped
        /// to duration, so Progress holds at 1.
        /// </summary>
        public float Progress => passTime / duration;
        protected void UpdateTime( float deltaTime) {
            // The delay takes the whole step and returns. With startDelay 0.5, delayPassTime 0.49
            // and a 0.033 step, playback begins, but the 0.023 of surplus is not added to
            // passTime.
            if (playState == ParticlePlayState.Waiting) {
                delayPassTime += deltaTime;

                if (delayPassTime >= startDelay) {
                    playState = ParticlePlayState.Playing;
                    RendererVisibles.SetForceRenderingOff(meshRenderer, false, RendererVisibles.RenderingReason.MeshParticle);
                }
                return;
            }

            if (playState != ParticlePlayState.Playing) {
                return;
            }
            passTime += deltaTime;
            if(passTime < duration) {
                return;
            }

            // Looping wraps by modulo, so duration 2 and passTime 2.03 become 0.03. A non-looping
            // run clamps to duration, stops and hides the renderer.
            if(isLoop) {
                passTime = passTime % duration;
                return;
            }

            passTime = duration;
            playState = ParticlePlayState.Stop;
            RendererVisibles.SetForceRenderingOff(meshRenderer, true, RendererVisibles.RenderingReason.MeshParticle);
        }
        protected void UpdateTrs() {
            // Module outputs are offsets added to the start position and angles, and per-axis
            // factors multiplied into the start scale. An absent module contributes zero, or one
            // for scale.
            var _localEuler = Vector3.zero;
            if (rotationParticles != null) {
                _localEuler = rotationParticles.GetTrsRotation(Progress);
            }

            var _pos = Vector3.zero;
            if (this.moveParticles != null) {
                _pos = this.moveParticles.GetTrsMove(Progress);
            }

            var _localScale = Vector3.one;
            if (this.scaleParticles != null) {
                _localScale = this.scaleParticles.GetTrsScale(Progress);
            }

            _pos += startLocalPos;
            _localEuler += startLocalEuler;
            _localScale = new Vector3(_localScale.x * startLocalScale.x, _localScale.y * startLocalScale.y, _localScale.z * startLocalScale.z);

            // Local mode writes local position and angles. World mode writes world values on top
            // of the base captured in PlayParticle.
            if (isLocal) {
                transform.localPosition = _pos;
                transform.localEulerAngles = _localEuler;
            } else {
                transform.position = _pos;
                transform.eulerAngles = _localEuler;
            }
            // With enableFollowScale the transform scale is left alone, and the animated scale
            // goes only to the billboard block, multiplied there by lossyScale.
            if (!enableFollowScale) {
                this.transform.localScale = _localScale;
            }
           
            // Without billboarding nothing goes to the property block; the transform alone carries
            // the pose.
            if (!enableBillBoard) {
                return;
            }
            // Skips a repeat block update when scale and rotation are unchanged. Follow-scale
            // always resends, because lossyScale also depends on parent transforms.
            if (blockLocalScale == _localScale && blockLocalRot == _localEuler && !enableFollowScale) {
                return;
            }

            // The w component carries the renderer's instance ID, cast to float, next to the xyz
            // scale.
            var _scale = new Vector4(_localScale.x, _localScale.y, _localScale.z, meshRenderer.GetInstanceID());
            if (enableFollowScale) {
                var selfScale = transform.lossyScale;
                _scale = new Vector4(_scale.x * selfScale.x, _scale.y * selfScale.y, _scale.z * selfScale.z, _scale.w);
            }
            // 姿态轴向强制最终都是在姿态轴向-(360,360)之间
            _localEuler = new Vector3(_localEuler.x % 360, _localEuler.y % 360, _localEuler.z % 360);

            MaterialPropertyBlocks.SetPropertyBlockVector(meshRenderer, GPUParticleShaderID.billboardScaleID, _scale, sharedBlock);
            MaterialPropertyBlocks.SetPropertyBlockVector(meshRenderer, GPUParticleShaderID.billboardRotID, _localEuler, sharedBlock);
            blockLocalScale = _localScale;
            blockLocalRot = _localEuler;


        }
        /// <summary>
        /// Without modules, the sheet vector is (0,0,1,1) and uv0_ZW is zero. Each vector is sent
        /// only when it differs from its cached value.
        /// </summary>
        protected void UpdateUV() {
            var _sheetData = new Vector4(0f, 0f, 1f, 1f);
            var _uv0_ZW = new Vector4(0f, 0f, 0f, 0f);
            if (uvAnimation != null) {
                _sheetData = uvAnimation.GetSheet(Progress);
            }
            if (uv0ZWAnimation != null) {
                _uv0_ZW = uv0ZWAnimation.GetUV(Progress);
            }
            if (blockSheetData != _sheetData) {
                MaterialPropertyBlocks.SetPropertyBlockVector(meshRenderer, GPUParticleShaderID.uvAnimationSheetID, _sheetData, sharedBlock);
                blockSheetData = _sheetData;
            }
            if (blockUV0_ZW != _uv0_ZW) {
                MaterialPropertyBlocks.SetPropertyBlockVector(meshRenderer, GPUParticleShaderID.uv0_ZWID, _uv0_ZW, sharedBlock);
                blockUV0_ZW = _uv0_ZW;
            }
        }
        protected void UpdateVertColor() {
            var _vertColor = color;
            // The gradient is used only when it exists and is enabled. Its sample at Progress is
            // multiplied component-wise by the base colour; otherwise the base colour alone is
            // sent.
            if (vertColor != null && vertColor.gradient != null && vertColor.enable) {
                _vertColor = (vertColor.gradient.Evaluate(Progress) * color);
            }

            if (blockVertColor != _vertColor) {
                MaterialPropertyBlocks.SetPropertyBlockColor(meshRenderer, GPUParticleShaderID.vertColorID, _vertColor, sharedBlock);
                blockVertColor = _vertColor;
            }
        }

        public bool enableFollowScale;

        /// <summary>
        /// Each call creates fresh modules for the set flag bits and leaves modules whose bit is
        /// clear untouched. It then walks each typed array and copies values whose id matches an
        /// existing module. Unknown ids, and ids for absent modules, are ignored. Every array must
        /// be non-null, since its Length is read.
        /// </summary>
        public void SetSerializedData() {
            if ((enableParticleFunc & GPUParticlePropertyID.ENABLE_COLOR_GRADIENT) > 0) {
                vertColor = new ColorGradient();
            }
            if ((enableParticleFunc & GPUParticlePropertyID.ENABLE_MOVE) > 0) {
                moveParticles = new Move {
                    enable = true
                };
            }
            if ((enableParticleFunc & GPUParticlePropertyID.ENABLE_ROTATION) > 0) {
                rotationParticles = new Rotation {
                    enable = true
                };
            }
            if ((enableParticleFunc & GPUParticlePropertyID.ENABLE_SCALE) > 0) {
                scaleParticles = new Scale {
                    enable = true
                };
            }
            if ((enableParticleFunc & GPUParticlePropertyID.ENABLE_UVANIMATION) > 0) {
                uvAnimation = new UVAnimation {
                    enable = true
                };
            }
            if ((enableParticleFunc & GPUParticlePropertyID.ENABLE_UV0_ZW) > 0) {
                uv0ZWAnimation = new UV0ZWAnimation {
                    enable = true
                };
            }
            // These flags test the fields, not the mask, so a module assigned before this call is
            // also filled even when its bit is clear.
            var hasColor = vertColor != null;
            var hasMove = moveParticles != null;
            var hasRotation = rotationParticles != null;
            var hasScale = scaleParticles != null;
            var hasUVAnim = uvAnimation != null;
            var hasUV_ZW = uv0ZWAnimation != null;

            // Each entry is checked against the ids in module order, and continue moves to the
            // next entry after the first match.
            for (int i = 0; i < intValueArray.Length; i++) {
                ParticleIntValue data = intValueArray[i];
                if (hasMove) {
                    if (data.id == 101) {
                        moveParticles.type = (MoveType)data.value;
                        continue;
                    } else if (data.id == 105) {
                        moveParticles.squareMoveDir = (SquareMoveDir)data.value;
                        continue;
                    }

                }
                if (hasRotation) {
                    if (data.id == 201) {
                        rotationParticles.type = (ParticleRotationType)data.value;
                        continue;
                    }
                }
                if (hasScale) {
                    if (data.id == 301) {
                        scaleParticles.type = (ParticleScaleType)data.value;
                    }
                }
                if (hasScale) {
                    if (data.id == 305) {
                        // Only value 1 turns the X follow curve on; any other value turns it off.
                        scaleParticles.enableFollowCurveX = data.value == 1;
                        continue;
                    }
                }

                if (hasUVAnim) {
                    if (data.id == 401) {
                        uvAnimation.count = data.value;
                        continue;
                    }
                }
            }

            for (int i = 0; i < floatValueArray.Length; i++) {
                ParticleFloatValue data = floatValueArray[i];
                if (hasUVAnim) {
                    if (data.id == 402) {
                        uvAnimation.cycles = data.value;
                        continue;
                    }
                }
            }

            for (int i = 0; i < vector4ValueArray.Length; i++) {
                ParticleVector4Value data = vector4ValueArray[i];
                if (hasMove) {
                    if (data.id == 102) {
                        // The casts drop w from the Vector4 values, and drop both z and w for the
                        // Vector2 field at id 104.
                        moveParticles.moveAxesPow = (Vector3)data.value;
                        continue;
                    } else if (data.id == 103) {
                        moveParticles.moveDistance = (Vector3)data.value;
                        continue;
                    } else if (data.id == 104) {
                        moveParticles.moveSquareDistance = (Vector2)data.value;
                        continue;
                    }else if (data.id == 109) {
                        moveParticles.curveDisScale = (Vector3)data.value;
                        continue;
                    }                    

                }
                if (hasRotation) {
                    if (data.id == 202) {
                        rotationParticles.axesVelocityPow = (Vector3)data.value;
                        continue;
                    } else if (data.id == 203) {
                        rotationParticles.axesVelocity = (Vector3)data.value;
                        continue;
                    } else if (data.id == 207) {
                        rotationParticles.curveScale = (Vector3)data.value;
                        continue;
                    }
                }
                if (hasScale) {
                    if (data.id == 309) {
                        scaleParticles.curveScale = (Vector3)data.value;
                        continue;
                    } else if (data.id == 310) {
                        scaleParticles.scaleAxesOffset = (Vector3)data.value;
                        continue;
                    }
                }
            }
            for (int i = 0; i < vertor3IntValueArray.Length; i++) {
                ParticleVector3IntValue data = vertor3IntValueArray[i];

                if (hasUVAnim) {
                    if (data.id == 403) {
                        // Only x and y of the integer vector are used for tiles.
                        uvAnimation.tiles = new Vector2Int(data.value.x, data.value.y);
                        continue;
                    }
                }
            }
            for (int i = 0; i < animCurveValueArray.Length; i++) {
                ParticleAnimCurveValue data = animCurveValueArray[i];
                if (hasMove) {
                    if (data.id == 106) {
                        moveParticles.curveX = data.value;
                        continue;
                    } else if (data.id == 107) {
                        moveParticles.curveY = data.value;
                        continue;
                    } else if (data.id == 108) {
                        moveParticles.curveZ = data.value;
                        continue;
                    }
                }
                if (hasRotation) {
                    if (data.id == 204) {
                        rotationParticles.curveX = data.value;
                        continue;
                    } else if (data.id == 205) {
                        rotationParticles.curveY = data.value;
                        continue;
                    } else if (data.id == 206) {
                        rotationParticles.curveZ = data.value;
                        continue;
                    }
                }
                if (hasScale) {
                    if (data.id == 306) {
                        scaleParticles.curveX = data.value;
                        continue;
                    } else if (data.id == 307) {
                        scaleParticles.curveY = data.value;
                        continue;
                    } else if (data.id == 308) {
                        scaleParticles.curveZ = data.value;
                        continue;
                    }
                }
                if (hasUVAnim) {
                    if (data.id == 404) {
                        uvAnimation.lifeCurve = data.value;
                        continue;
                    }
                }
                if (hasUV_ZW) {
                    if (data.id == 501) {
                        uv0ZWAnimation.uvZCurve = data.value;
                    } else if (data.id == 502) {
                        uv0ZWAnimation.uvWCurve = data.value;
                    }
                }
            }

            for (int i = 0; i < gradientValueArray.Length; i++) {
                ParticleGradientValue data = gradientValueArray[i];
                if (hasColor) {
                    // Id 1 is the only gradient id recognised.
                    if (data.id == 1) {
                        vertColor.gradient = data.value;
                        continue;
                    }
                }
            }
        }
    }
}
