/*
 * Holds the serializable particle modules for rotation, movement, scale, colour, speed, UV sheet
 * and UV0.zw, whose Get methods turn a life progress into a per-frame offset, scale or UV value.
 * Alongside them are shader property IDs cached as ints, power-of-two feature flags, a fixed table
 * of pseudo-random numbers and a pool of batched quad or triangle meshes. GPUParticle is the
 * MonoBehaviour base that owns the play state machine and elapsed time. Its GetProgress, passTime
 * divided by duration, gives the 0..1 value those Get methods take, and subclasses fill in its
 * empty virtual hooks.
 */
using System.Collections.Generic;
using UnityEngine;

namespace SrpEngine.Particle
{
    /// <summary>
    /// 普通factory的序列
    /// </summary>
    public class ParticleSerializedDatas
    {
        /// <summary>
        /// This is an integer mask. The lists after it group values by type and start empty rather
        /// than null, so callers can Add without a null check.
        /// </summary>
        public int enableParticleFunc;
        public List<ParticleIntValue> intValueList = new List<ParticleIntValue>();
        public List<ParticleFloatValue> floatValueList = new List<ParticleFloatValue>();
        public List<ParticleVector4Value> vector4ValueList = new List<ParticleVector4Value>();
        public List<ParticleVector3IntValue> vector3IntValueList = new List<ParticleVector3IntValue>();
        public List<ParticleAnimCurveValue> animCurveValueList = new List<ParticleAnimCurveValue>();
        public List<ParticleGradientValue> gradientValueList = new List<ParticleGradientValue>();
    }


    /// <summary>
    /// 自转
    /// </summary>
    [System.Serializable]
    public class Rotation
    {
        /// <summary>
        /// While this is false, GetTrsRotation returns zero whatever the type.
        /// </summary>
        public bool enable = false;
        public ParticleRotationType type = ParticleRotationType.Fixed;
        public Vector3 axesVelocity = Vector3.zero; //旋转角速度
        /// <summary>
        /// In Fixed mode, progress is raised to this exponent on each axis; the default of one
        /// makes the angle grow linearly.
        /// </summary>
        public Vector3 axesVelocityPow = Vector3.one;
        public AnimationCurve curveX = null;
        public AnimationCurve curveY = null;
        public AnimationCurve curveZ = null;
        public Vector3 curveScale = new Vector3(1, 1, 1);
        //返回每帧旋转
        public Vector3 GetTrsRotation(float progress)
        {
            if (enable == false)
            {
                return Vector3.zero;
            }
            // In Fixed mode the angle per axis is progress^pow * velocity. For example, progress
            // 0.5, pow 2 and velocity 360 give 0.25 * 360 = 90.
            if (type == ParticleRotationType.Fixed)
            {
                return new Vector3(Mathf.Pow(progress, axesVelocityPow.x) * axesVelocity.x, Mathf.Pow(progress, axesVelocityPow.y) * axesVelocity.y, Mathf.Pow(progress, axesVelocityPow.z) * axesVelocity.z);
            }
            else
            {
                // Any other type samples the three curves at progress and scales each result, so
                // all three curves must be assigned; they start out null.
                return new Vector3(curveX.Evaluate(progress) * curveScale.x, curveY.Evaluate(progress) * curveScale.y, curveZ.Evaluate(progress) * curveScale.z);
            }
        }
    }


    /// <summary>
    /// 移动
    /// </summary>
    [System.Serializable]
    public class Move
    {
        public bool enable = false;
        public MoveType type = MoveType.Curve;
        public Vector3 moveDistance = Vector3.zero;
        public Vector3 moveAxesPow = Vector3.one;
        public Vector2 moveSquareDistance = Vector2.zero; //宽和周期
        public SquareMoveDir squareMoveDir = SquareMoveDir.Z;
        public AnimationCurve curveX = null;
        public AnimationCurve curveY = null;
        public AnimationCurve curveZ = null;
        /// <summary>
        /// This defaults to zero, so Curve mode yields no movement until a scale is set.
        /// </summary>
        public Vector3 curveDisScale = new Vector3(0, 0, 0);
        //返回每帧移动的距离
        public Vector3 GetTrsMove(float progress)
        {
            if (enable == false)
            {
                return Vector3.zero;
            }
            //渐变到某点距离
            if (type == MoveType.AxesGradiant)
            {
                // The offset per axis is progress^pow * distance, so it reaches moveDistance
                // exactly at progress 1.
                return new Vector3(Mathf.Pow(progress, moveAxesPow.x) * moveDistance.x, Mathf.Pow(progress, moveAxesPow.y) * moveDistance.y, Mathf.Pow(progress, moveAxesPow.z) * moveDistance.z);
            }
            else if (type == MoveType.Square)
            {
                // Square mode traces the outline of a square of side moveSquareDistance.x centred
                // on the origin, going round moveSquareDistance.y times over the whole life.
                float halfVal = moveSquareDistance.x / 2;
                float v = progress * moveSquareDistance.y;
                // Keeping only the fractional part makes each lap restart at 0, and each quarter
                // of a lap below covers one side of the square.
                v = v - (int)v;
                float v1 = 0;
                float v2 = 0;
                // In the first quarter, the first coordinate slides from -half to +half along the
                // +half edge. The later quarters go down the right edge, back along the bottom and
                // up the left, so the path closes at v = 1.
                if (v <= 0.25f)
                {
                    v1 = moveSquareDistance.x * (v / 0.25f) - halfVal;
                    v2 = halfVal;
                }
                else if (v <= 0.5f)
                {
                    v = 1 - ((v - 0.25f) / 0.25f);
                    v1 = halfVal;
                    v2 = moveSquareDistance.x * v - halfVal;
                }
                else if (v <= 0.75f)
                {
                    // For example, with width 2, cycles 2 and progress 0.3, v is 0.6 and becomes 1
                    // - 0.1 / 0.25 = 0.6. That gives v1 = 2 * 0.6 - 1 = 0.2 and v2 = -1, a point
                    // on the bottom edge.
                    v = 1 - ((v - 0.5f) / 0.25f);
                    v1 = moveSquareDistance.x * v - halfVal;
                    v2 = -halfVal;
                }
                else
                {
                    v = (v - 0.75f) / 0.25f;
                    v1 = -halfVal;
                    v2 = moveSquareDistance.x * v - halfVal;
                }
                // squareMoveDir names the axis the square is perpendicular to. Z puts the square
                // in the XY plane; Y puts it in XZ with v2 on X and v1 on Z; X puts it in YZ.
                switch (squareMoveDir)
                {
                    case SquareMoveDir.Z:
                        return new Vector3(v1, v2, 0);
                    case SquareMoveDir.Y:
                        return new Vector3(v2, 0, v1);
                    case SquareMoveDir.X:
                        return new Vector3(0, v1, v2);
                }
            }
            //曲线
            return new Vector3(curveX.Evaluate(progress) * curveDisScale.x, curveY.Evaluate(progress) * curveDisScale.y, curveZ.Evaluate(progress) * curveDisScale.z);
        }
    }

    /// <summary>
    /// 缩放
    /// </summary>
    [System.Serializable]
    public class Scale
    {
        public bool enable = false;
        public ParticleScaleType type = ParticleScaleType.Curve;
        public Vector3 scaleTarget = Vector3.one;
        public Vector3 scaleAxesOffset = Vector3.zero; //偏移
        /// <summary>
        /// This is declared as a Vector4, but only x, y and z are read; Vector3.one converts to it
        /// with w = 0.
        /// </summary>
        public Vector4 scaleAxesPow = Vector3.one;
        /// <summary>
        /// In Curve mode, true applies curveX to all three axes and ignores curveY and curveZ.
        /// </summary>
        public bool enableFollowCurveX = true;
        public AnimationCurve curveX = null;
        public AnimationCurve curveY = null;
        public AnimationCurve curveZ = null;
        public Vector3 curveScale = new Vector3(1, 1, 1);
        //返回每帧缩放量
        public Vector3 GetTrsScale(float progress)
        {
            // When disabled, this returns one, the neutral scale, whereas Rotation and Move return
            // zero.
            if (enable == false)
            {
                return Vector3.one;
            }
            if (type == ParticleScaleType.AxesGradiant) //渐变到目标缩放
            {
                // For example, progress 1, target 2 and offset 0.5 give 2.5 on that axis. At
                // progress 0 with a positive exponent an axis is just its offset, so a zero offset
                // starts that axis at scale 0.
                return new Vector3(Mathf.Pow(progress, scaleAxesPow.x) * scaleTarget.x + scaleAxesOffset.x, Mathf.Pow(progress, scaleAxesPow.y) * scaleTarget.y + scaleAxesOffset.y, Mathf.Pow(progress, scaleAxesPow.z) * scaleTarget.z + scaleAxesOffset.z);
            }
            //跟随X轴曲线统一缩放
            if (enableFollowCurveX == true)
            {
                float s = curveX.Evaluate(progress) * curveScale.x + scaleAxesOffset.x;
                return new Vector3(s, s, s);
            }
            // Otherwise each axis samples its own curve. scaleAxesOffset is added in every enabled
            // mode.
            return new Vector3(curveX.Evaluate(progress) * curveScale.x + scaleAxesOffset.x, curveY.Evaluate(progress) * curveScale.y + scaleAxesOffset.y, curveZ.Evaluate(progress) * curveScale.z + scaleAxesOffset.z);
        }
    }

    /// <summary>
    /// This holds settings only, a mode and a Gradient, with no evaluation here. Its enable
    /// defaults to true, unlike the other modules.
    /// </summary>
    [System.Serializable]
    public class ColorGradient
    {
        public bool enable = true;
        public ColorGradientType type;
        public Gradient gradient;
    }

    /// <summary>
    /// 速度控制
    /// </summary>
    [System.Serializable]
    public class Speed
    {
        public SpeedType type;
        public AnimationCurve gradient;
        /// <summary>
        /// This holds plain settings with no logic in this class; the scalar speed defaults to 5.
        /// </summary>
        public float speed = 5;
    }

    /// <summary>
    /// UV动画  uv运动暂时会使uv0.zw 无效
    /// </summary>
    [System.Serializable]
    public class UVAnimation
    {
        /// <summary>
        /// The sheet is tiles.x columns by tiles.y rows. Only count frames are used, which can be
        /// fewer than x * y.
        /// </summary>
        public Vector2Int tiles = new Vector2Int(1, 1);
        public int count = 1; //总个数
        /// <summary>
        /// This maps the looped progress to a frame position, which GetSheet scales by count - 1.
        /// </summary>
        public AnimationCurve lifeCurve;
        public float cycles = 1; //采样次数
        public bool enable = false;

        //返回当前帧uv信息  x,y：当前帧左下坐标，z:x轴总个数，w：y轴总个数
        public Vector4 GetSheet(float progress)
        {
            if (enable == false)
            {
                // When disabled, this returns a zero offset and a 1x1 tile count, which is the
                // whole texture.
                return new Vector4(0, 0, 1, 1);
            }
            //采样次数
            progress *= cycles;
            // Keeping the fraction makes the sheet repeat cycles times; for example, progress 0.75
            // with cycles 2 becomes 0.5. Progress exactly 1 with cycles 1 wraps to 0, the first
            // sample.
            progress -= Mathf.Floor(progress);
            // The index is floored, so the last frame is reached only when the curve returns
            // exactly 1.
            var posIndex = Mathf.Floor(lifeCurve.Evaluate(progress) * (count - 1));
            //横轴
            var yNum = Mathf.Floor(posIndex / tiles.x);
            var xNum = posIndex - yNum * tiles.x;
            //纵轴
            yNum = tiles.y - yNum - 1;
            return new Vector4(xNum / tiles.x, yNum / tiles.y, tiles.x, tiles.y);
        }
    }

    /// <summary>
    /// UV uv无效暂时uv0.zw会失效
    /// </summary>
    [System.Serializable]
    public class UV0ZWAnimation
    {
        public bool enable;
        public AnimationCurve uvZCurve;
        public AnimationCurve uvWCurve;

        /// <summary>
        /// Both curves are sampled at progress into x and y, and z and w are always zero. A
        /// disabled module returns all zeros, and an enabled one needs both curves assigned.
        /// </summary>
        public Vector4 GetUV(float progress)
        {
            if (enable == false)
            {
                return new Vector4(0, 0, 0, 0);
            }
            var uv0Z = this.uvZCurve.Evaluate(progress);
            var uv0W = this.uvWCurve.Evaluate(progress);
            return new Vector4(uv0Z, uv0W, 0, 0);
        }
    }

    /// <summary>
    /// These ints come from Shader.PropertyToID, so property sets pass an int instead of a string
    /// name. Each name must match the shader property exactly.
    /// </summary>
    public class GPUParticleShaderID
    {
        public static int colorGradientArrayID = Shader.PropertyToID("_ColorGradientArray");
        public static int alphaGradientArrayID = Shader.PropertyToID("_AlphaGradientArray");
        public static int axesID = Shader.PropertyToID("_Axes");
        public static int axesVelocityID = Shader.PropertyToID("_AxesVelocity");
        public static int axesVelocityPowID = Shader.PropertyToID("_AxesVelocityPow");
        public static int moveDistanceID = Shader.PropertyToID("_MoveDistance");
        public static int moveSquareDistanceID = Shader.PropertyToID("_MoveSquareDistance");
        public static int moveAxesPowID = Shader.PropertyToID("_MoveAxesPow");
        public static int scaleAxesPowID = Shader.PropertyToID("_ScaleAxesPow");
        public static int scaleAxesOffsetID = Shader.PropertyToID("_ScaleAxesOffset");
        public static int vertTrsID = Shader.PropertyToID("_VertTrs");
        public static int vertColorID = Shader.PropertyToID("_VertColor");
        public static int billboardScaleID = Shader.PropertyToID("_BillboardScale");
        public static int billboardRotID = Shader.PropertyToID("_BillboardRot");
        public static int csVertDataBufferID = Shader.PropertyToID("_CSVertDataBuffer");
        public static int uvAnimationSheetID = Shader.PropertyToID("_UVAnimationSheet");
        public static int uv0_ZWID = Shader.PropertyToID("_UV0_ZW");
        public static int mulParticleTexID = Shader.PropertyToID("_MulParticleTex");
        public static int mulParticleSizeID = Shader.PropertyToID("_MulParticleSize");
        public static int animInfo1ID = Shader.PropertyToID("_AnimInfo1");
        public static int animInfo2ID = Shader.PropertyToID("_AnimInfo2");
    }

    //随机数控制
    public class GPUParticleCore
    {
        //预设一些随机数，减少random调用.
        private static float[] randomNumber = { 0.2994874f, 0.8828540f, 0.5834171f, 0.9463406f, 0.2165403f, 0.6528682f, 0.8894024f, 0.5466347f, 0.7398340f, 0.5826573f, 0.7139204f, 0.7579033f, 0.8779870f, 0.3242386f, 0.1941586f, 0.7851343f, 0.5193421f, 0.6247240f, 0.5811310f, 0.9347266f, 0.3838553f, 0.6103278f, 0.9345881f, 0.02067256f, 0.9249822f, 0.8363456f, 0.1946983f, 0.4004564f, 0.2180904f, 0.3363557f, 0.5174844f, 0.1400203f, 0.2324232f, 0.3253525f, 0.2018124f, 0.1533988f, 0.6380183f, 0.7439359f, 0.9466619f, 0.6219863f, 0.4106521f, 0.2959382f, 0.1362358f, 0.2435057f, 0.2850096f, 0.08451533f, 0.1510588f, 0.04852211f, 0.9740254f, 0.1116718f, 0.03185236f, 0.7756366f, 0.7859180f, 0.5750197f, 0.6050575f, 0.05813575f, 0.8625275f, 0.3518127f, 0.1686292f, 0.6025314f, 0.5262921f, 0.4156227f, 0.3923187f, 0.2650955f, 0.04512811f, 0.07945454f, 0.2998933f, 0.8350807f, 0.8368706f, 0.6476320f, 0.5868505f, 0.8353667f, 0.2221714f, 0.3372429f, 0.2640118f, 0.6592826f, 0.7569855f, 0.5514242f, 0.2203290f, 0.3156556f, 0.2027005f, 0.8245125f, 0.01027584f, 0.2737722f, 0.7639744f, 0.1412425f, 0.8712142f, 0.5100554f, 0.8159649f, 0.1577524f, 0.4864584f, 0.5186257f, 0.2355018f, 0.1746876f, 0.1770838f, 0.6024517f, 0.2967765f, 0.6645986f, 0.08271408f, 0.7827855f, 0.9660963f, 0.9914174f, 0.9635465f, 0.1101769f, 0.2405703f, 0.02645624f, 0.1839080f, 0.3044983f, 0.3194683f, 0.6002128f, 0.2068859f, 0.05515623f, 0.5022823f, 0.1167536f, 0.9306871f, 0.3609803f, 0.8408856f, 0.6375524f, 0.8659055f, 0.5482494f, 0.7651157f, 0.7218761f, 0.2467350f, 0.6743655f, 0.5766104f, 0.9427702f, 0.09418952f, 0.4750142f, 0.1661762f, 0.6246304f, 0.1341987f, 0.08389652f, 0.2989892f, 0.9367214f, 0.7170798f, 0.9876961f, 0.5124455f, 0.4558684f, 0.2791415f, 0.7013061f, 0.06428123f, 0.3964229f, 0.61454f, 0.1065817f, 0.6188977f, 0.1340128f, 0.9804305f, 0.1969693f, 0.6272770f, 0.6171030f, 0.9604137f, 0.04448521f, 0.6921178f, 0.8009857f, 0.8739313f, 0.6009856f, 0.4183733f, 0.1586461f, 0.2637414f, 0.0807153f, 0.08252752f, 0.5706539f, 0.5650459f, 0.03678882f, 0.4115643f, 0.2759398f, 0.6224921f, 0.7017955f, 0.2283734f, 0.06819487f, 0.5678031f, 0.7027762f, 0.6497414f, 0.6816143f, 0.5631160f, 0.8518883f, 0.3157517f, 0.4841178f, 0.3704130f, 0.2241026f, 0.02601981f, 0.9275948f, 0.1225497f, 0.8035777f, 0.6547147f, 0.4354375f, 0.7448609f, 0.4620046f, 0.7521948f, 0.4640245f, 0.08259594f, 0.06412053f, 0.5584032f, 0.14992f, 0.1775639f, 0.1792622f, 0.6646469f, 0.8443886f, 0.3769062f, 0.1077944f, 0.3684823f, 0.8440371f, 0.7444179f, 0.1817274f, 0.4295619f, 0.7334316f, 0.8477437f, 0.3715951f, 0.6605176f, 0.05506599f, 0.6726065f, 0.09219921f, 0.460835f, 0.9979219f, 0.1640195f, 0.8372337f, 0.2166073f, 0.2470582f, 0.02908123f, 0.2843125f, 0.545585f, 0.1831703f, 0.9959558f, 0.9126412f, 0.3141358f, 0.4872449f, 0.8031039f, 0.4179875f, 0.6163983f, 0.7201569f, 0.4897359f, 0.7341747f, 0.6639956f, 0.5365158f, 0.5907257f, 0.6957597f, 0.7010739f, 0.9825122f, 0.7558680f, 0.8576056f, 0.5946583f, 0.2470229f, 0.2304946f, 0.8257828f, 0.8914113f, 0.01860499f, 0.9153939f, 0.7579591f, 0.7280737f, 0.6091289f, 0.3471387f, 0.8068516f, 0.7115984f, 0.7296958f, 0.4379085f, 0.09977019f, 0.1329528f, 0.6700795f, 0.3796973f, 0.7721599f, 0.2980209f, 0.2597937f, 0.4488948f, 0.8430127f, 0.4277179f, 0.05944908f, 0.2882223f, 0.6713760f, 0.009524584f, 0.7648104f, 0.5874155f, 0.7677196f, 0.234094f, 0.8219076f, 0.7946702f, 0.3449418f, 0.5830243f, 0.6671301f, 0.9573115f, 0.6937605f, 0.7029651f, 0.6039866f, 0.1291932f, 0.8419394f, 0.8181717f, 0.1418841f, 0.04503834f, 0.1838437f, 0.9555012f, 0.88451f, 0.5856434f, 0.896153f, 0.3556151f, 0.274152f, 0.8042184f, 0.3439967f, 0.03378487f, 0.06726849f, 0.8522329f, 0.5103598f, 0.9691931f, 0.5426723f, 0.988937f, 0.9946232f, 0.8120534f, 0.1885377f, 0.7737175f, 0.2002314f, 0.705719f, 0.08162212f, 0.1230043f, 0.2421221f, 0.653505f, 0.2853617f, 0.4339282f, 0.2838033f, 0.9879975f, 0.05269599f, 0.9997176f, 0.2716655f, 0.7965643f, 0.4208024f, 0.1216091f, 0.993598f, 0.9695344f, 0.5453584f, 0.04526818f, 0.4633655f, 0.8390443f, 0.1983161f, 0.5913337f, 0.5414796f, 0.3208479f, 0.7425146f, 0.9178345f, 0.1262335f, 0.3071209f, 0.9023107f, 0.3786117f, 0.9593053f, 0.1299868f, 0.7149460f, 0.7865204f, 0.4674159f, 0.2706990f, 0.8101963f, 0.3008203f, 0.9188472f, 0.9275872f, 0.08469808f, 0.6317782f, 0.8047889f, 0.7998503f, 0.2894546f, 0.6345091f, 0.7685122f, 0.7865124f, 0.2941906f, 0.4983276f, 0.08853137f, 0.8915638f, 0.7782406f, 0.5403693f, 0.4939058f, 0.7005180f, 0.5877439f, 0.3087568f, 0.2785857f, 0.01247513f, 0.3958564f, 0.03555572f, 0.009854555f, 0.2136502f, 0.1834992f, 0.1621017f, 0.2513673f, 0.6527065f, 0.06424093f, 0.4452922f, 0.2692161f, 0.5073593f, 0.1911101f, 0.2382329f, 0.7300253f, 0.2726360f, 0.7676704f, 0.1369603f, 0.1058408f, 0.01988769f, 0.1843232f, 0.6757221f, 0.9930143f, 0.2317765f, 0.6186436f, 0.9029162f, 0.5002552f, 0.431313f, 0.6802783f, 0.2455269f, 0.4380834f, 0.04013288f, 0.4619718f, 0.6433903f, 0.8835707f, 0.3019913f, 0.7115098f, 0.516826f, 0.9036392f, 0.1966794f, 0.01097631f, 0.9567288f, 0.6519231f, 0.007287621f, 0.05760586f, 0.3544548f, 0.6118012f, 0.325999f, 0.5351564f, 0.4429005f, 0.1585857f, 0.7477946f, 0.6713675f, 0.7723701f, 0.7745709f, 0.2478786f, 0.3948814f, 0.09343052f, 0.09832573f, 0.9305745f, 0.5170617f, 0.5092337f, 0.3793749f, 0.1723832f, 0.7507104f, 0.2932027f, 0.5007159f, 0.8883293f, 0.9205873f, 0.8719800f, 0.1664497f, 0.844321f, 0.788784f, 0.7513572f, 0.6271626f, 0.19993f, 0.873508f, 0.8569515f, 0.7339122f, 0.6772004f, 0.9936945f, 0.4558359f, 0.1979667f, 0.3889279f, 0.4806779f, 0.4891976f, 0.1190606f, 0.3486066f, 0.8459619f, 0.1111879f, 0.6595472f, 0.9030606f, 0.7787828f, 0.4260711f, 0.8640472f, 0.05968773f, 0.01707625f, 0.5757322f, 0.9163219f, 0.2358135f, 0.2619389f, 0.623363f, 0.4722242f, 0.2827f, 0.9961283f, 0.9421273f, 0.2184513f, 0.3713749f, 0.3397136f, 0.4861748f, 0.1123039f, 0.4773808f, 0.5934877f, 0.6908249f, 0.5782853f, 0.1091199f, 0.7992605f, 0.2819976f, 0.5734817f, 0.8050524f, 0.3172106f, 0.941842f, 0.7403346f, 0.7099395f, 0.4409063f, 0.2290256f, 0.1643459f, 0.7908059f, 0.9726442f, 0.496636f, 0.4180523f, 0.2304807f, 0.1149927f, 0.81437f, 0.2065527f, 0.1473086f, 0.500069f, 0.4812554f, 0.2063699f, 0.4723904f, 0.06367028f, 0.1123562f, 0.4018584f };

        /// <summary>
        /// The index is static, so one sequence is shared by every caller. What any caller gets
        /// depends on how many numbers were drawn before it.
        /// </summary>
        private static int randomNumberIndex = 0;

        public static float GetRandomNumb()
        {
            // The index is incremented before the read, so the first call returns element 1 and
            // element 0 comes up only after wrapping. The modulo keeps the index inside the table.
            randomNumberIndex++;
            randomNumberIndex %= randomNumber.Length;
            return randomNumber[randomNumberIndex];
        }
    }



    /// <summary>
    /// compute shader 每个粒子的属性 
    /// </summary>
    public class GPUParticlePropertyID
    {
        /// <summary>
        /// Each flag is a distinct power of two from 1 to 32, so several can be ORed into one int
        /// and tested with a bitwise AND; for example, move plus scale is 2 | 8 = 10.
        /// </summary>
        public static readonly int ENABLE_COLOR_GRADIENT = 1;

        public static readonly int ENABLE_MOVE = 2;

        public static readonly int ENABLE_ROTATION = 4;

        public static readonly int ENABLE_SCALE = 8;

        public static readonly int ENABLE_UVANIMATION = 16;

        public static readonly int ENABLE_UV0_ZW = 32;
    }


    public class ParticleMeshPool
    {
        /// <summary>
        /// There is one cache per topology, keyed by particle count, so each count and topology
        /// pair builds its mesh only once.
        /// </summary>
        private Dictionary<int, Mesh> quadDic = new Dictionary<int, Mesh>();
        private Dictionary<int, Mesh> triangleDic = new Dictionary<int, Mesh>();

        /// <summary>
        /// The pool is created on the first access to Instance and then kept, together with every
        /// mesh it has cached.
        /// </summary>
        private static ParticleMeshPool instance;

        public static ParticleMeshPool Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new ParticleMeshPool();
                }
                return instance;
            }
        }

        /// <summary>
        /// A cached mesh is returned as is, so every caller of the same count shares one instance,
        /// and a change to it affects them all.
        /// </summary>
        public Mesh CreateParticleMesh(ParticleMeshTopologyType baseType, int count)
        {
            Dictionary<int, Mesh> objDic = baseType == ParticleMeshTopologyType.Quad ? quadDic : triangleDic;
            if (objDic.TryGetValue(count, out Mesh mesh))
            {
                return mesh;
            }
            int vertNum = baseType == ParticleMeshTopologyType.Quad ? 4 : 3;
            // Each particle gets its own vertices; for example, 2 quads give 8 vertices and 12
            // indices.
            Vector3[] poss = new Vector3[count * vertNum];
            Color[] colors = new Color[count * vertNum];
            List<int> inds = new List<int>();
            for (int i = 0; i < count; i++)
            {
                if (baseType == ParticleMeshTopologyType.Quad)//四边面
                {
                    // The red channel carries the particle index divided by 255. It is the only
                    // per-particle difference between otherwise identical vertices.
                    Color color = new Color(i / (float)byte.MaxValue, 0, 0, 1);
                    int startIndex = vertNum * i;
                    int startIndex1 = startIndex + 1;
                    int startIndex2 = startIndex + 2;
                    int startIndex3 = startIndex + 3;
                    // The quad is a unit square centred on the origin in the XY plane, split into
                    // triangles (0,1,3) and (1,2,3).
                    poss[startIndex] = new Vector3(-0.5f, -0.5f, 0);
                    poss[startIndex1] = new Vector3(-0.5f, 0.5f, 0);
                    poss[startIndex2] = new Vector3(0.5f, 0.5f, 0);
                    poss[startIndex3] = new Vector3(0.5f, -0.5f, 0);
                    colors[startIndex] = color;
                    colors[startIndex1] = color;
                    colors[startIndex2] = color;
                    colors[startIndex3] = color;
                    inds.Add(startIndex);
                    inds.Add(startIndex1);
                    inds.Add(startIndex3);
                    inds.Add(startIndex1);
                    inds.Add(startIndex2);
                    inds.Add(startIndex3);
                }
                else if (baseType == ParticleMeshTopologyType.Triangle)//三角面
                {
                    Color color = new Color(i / (float)byte.MaxValue, 0, 0, 1);
                    int startIndex = vertNum * i;
                    int startIndex1 = startIndex + 1;
                    int startIndex2 = startIndex + 2;
                    // Three corners of the same unit square form one triangle per particle.
                    poss[startIndex] = new Vector3(-0.5f, -0.5f, 0);
                    poss[startIndex1] = new Vector3(-0.5f, 0.5f, 0);
                    poss[startIndex2] = new Vector3(0.5f, 0.5f, 0);
                    colors[startIndex] = color;
                    colors[startIndex1] = color;
                    colors[startIndex2] = color;
                    inds.Add(startIndex);
                    inds.Add(startIndex1);
                    inds.Add(startIndex2);
                }
            }
            mesh = new Mesh();
            mesh.SetVertices(poss);
            mesh.SetIndices(inds, MeshTopology.Triangles, 0);
            mesh.SetColors(colors);
            // Passing true frees the CPU copy, so scripts can no longer read or edit this mesh
            // afterwards.
            mesh.UploadMeshData(true);
            Debug.Log(string.Format("生成网格 ParticleMeshTopologyType : {0}, vertices : {1}, Indices : {2}, Colors : {3}", baseType, poss.Length, inds.Count, colors.Length));
            objDic.Add(count, mesh);
            return mesh;
        }
    }


/// <summary>
    /// 基类粒子
    /// </summary>
    public class GPUParticle : MonoBehaviour
    {
        public ParticleType particleType = ParticleType.Normal;//粒子类别
        public ParticlePlayState playState = ParticlePlayState.Waiting;//播放状态
        public bool isLocal = false;//local跟随父节点移动，world颗粒脱离父节点进行运动
        public bool isLoop = false;//是否循环播放
        public float startTime = 0; //颗粒起始时间 一般粒子时间统一
        public float startDelay = 0; //播放前等待时间
        public float delayPassTime = 0; //已等待的时间
        public float passTime = 0; //已播放的时间
        /// <summary>
        /// This is the length of one play-through, in the units of the deltaTime passed to
        /// UpdateTime, and GetProgress divides by it.
        /// </summary>
        public float duration = 20;
        public float startSpeed = 1;
        public ColorGradient vertColor = new ColorGradient();
        public Rotation rotationParticles = new Rotation();
        public Move moveParticles = new Move();
        public Scale scaleParticles = new Scale();

        public ParticlePlayState GetPlayState
        {
            get { return playState; }
        }

        //播放粒子
        public virtual void PlayParticle()
        {   //重置播放时间
            // This restarts from zero rather than resuming, even after Pause. With no positive
            // delay it goes straight to Playing.
            delayPassTime = 0;
            passTime = 0;
            playState = startDelay > 0 ? ParticlePlayState.Waiting : ParticlePlayState.Playing;
        }
        //暂停粒子
        public virtual void PauseParticle()
        {
            // UpdateTime advances time only in Playing, so time freezes while paused.
            playState = ParticlePlayState.Pause;
        }
        //停止粒子
        public virtual void StopParticle()
        {
            // This resets passTime but leaves delayPassTime as it was.
            playState = ParticlePlayState.Stop;
            passTime = 0;
        }
        //更新播放时间
        protected void UpdateTime(float deltaTime)
        {
            //如果属于延时播放阶段
            if (playState == ParticlePlayState.Waiting)
            {
                // The delay accumulates only while Waiting.
                delayPassTime += deltaTime;
                if (delayPassTime >= startDelay)
                {
                    // Returning right after the switch means the delta of the frame that ends the
                    // delay is not added to passTime.
                    playState = ParticlePlayState.Playing;
                    return;
                }
            }
            //只有播放时计时
            if (playState != ParticlePlayState.Playing)
            {
                return;
            }
            passTime += deltaTime;
            //如果播放时间达到
            if (passTime >= duration)
            {
                if (isLoop == true)
                {
                    // Looping wraps the overshoot: with duration 20, a passTime of 21.5 becomes
                    // 1.5.
                    passTime = passTime % duration;
                }
                else
                {
                    // Clamping here makes GetProgress read exactly 1 once a non-looping run has
                    // stopped.
                    passTime = duration;
                    playState = ParticlePlayState.Stop;
                }
            }
        }

        public virtual void SetProgress()
        {

        }

        public float GetProgress
        {
            get
            {
                // UpdateTime keeps passTime between 0 and duration, so while duration is positive
                // this stays within 0..1.
                return passTime / duration;
            }
        }

        public virtual void DisposeParticle()
        {
        }

        /// <summary>
        /// These per-frame hooks do nothing in the base class, and subclasses override them.
        /// </summary>
        protected virtual void UpdateTrs()
        {
        }

        protected virtual void UpdateVertColor()
        {
        }
    }
}
