/*
 * WebGLProfileType lists the profiling categories, numbered from 0 by position.
 */
using UnityEngine;

namespace SrpEngine.WebGL
{
public enum WebGLProfileType
{
	WebGLLuaProfile,
	WebGLFpsProfile,
	WebGLErrorLogProfile,
	WebGLCpuProfile,
    WebGLGLRenderInfoProfile,
    WebGLMemoryProfile,
    WebGLDownloadProfile,
    WebGLLoadProfile,
	WebGLAssetProfile,
	WebGLGoProfile,
    WebGLABProfile,
	WebGLLoginProfile,
    WebGLPowerProfile,
	WebGLParticleSystemProfile,
	WebGLSkinProfile,	
	WebGLEffectProfile,
	WebGLSceneProfile,
	WebGLUIProfile,    
	WebGLFrameDebugProfile,
    WebGLVerifyProfiles,
	WebGLShaderProfiles,
    WebGLAudioProfiles,
	WebGLSocketProfiles,

    /// <summary>
    /// MaxCount takes the value 23, the number of members above it.
    /// </summary>
    MaxCount	//必须放在最后
}

}
