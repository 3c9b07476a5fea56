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
    MaxCount,	//必须放在最后
    // Short names the game code uses for the same profiles.
    Lua = WebGLLuaProfile,
    FPS = WebGLFpsProfile,
    ErrorLog = WebGLErrorLogProfile,
    WebGLErrorProfile = WebGLErrorLogProfile,
    CPU = WebGLCpuProfile,
    GLRenderInfo = WebGLGLRenderInfoProfile,
    WebGLRenderInfoProfile = WebGLGLRenderInfoProfile,
    Mem = WebGLMemoryProfile,
    Download = WebGLDownloadProfile,
    DownloadProfile = WebGLDownloadProfile,
    Load = WebGLLoadProfile,
    Asset = WebGLAssetProfile,
    GameObject = WebGLGoProfile,
    AssetBundle = WebGLABProfile,
    Login = WebGLLoginProfile,
    Power = WebGLPowerProfile,
    ParticleSystem = WebGLParticleSystemProfile,
    Skin = WebGLSkinProfile,
    Effect = WebGLEffectProfile,
    Scene = WebGLSceneProfile,
    UI = WebGLUIProfile,
    FrameDebug = WebGLFrameDebugProfile,
    FrameDebugProfile = WebGLFrameDebugProfile,
    Verify = WebGLVerifyProfiles,
    Shader = WebGLShaderProfiles,
    Audio = WebGLAudioProfiles,
    Socket = WebGLSocketProfiles,
}

}
