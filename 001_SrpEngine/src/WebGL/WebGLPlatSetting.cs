/*
 * Editor-created asset holding WebGL platform switches such as SDK, debug, profiling and WebGL2,
 * plus the report and query endpoints, the channel and the platform type for the build.
 */
using UnityEngine;

namespace SrpEngine.WebGL
{
    [CreateAssetMenu(menuName = "SrpEngine/WebGL/WebGLPlatSetting")]
    public class WebGLPlatSetting : ScriptableObject
    {
        public bool useShowfps;
        
        public bool useLoginLog;

        [Tooltip("是否需要SDK")]
        public bool needSDK;

        [Tooltip("是否开启调试后，开启将会使用Fps，Conole, 符号表..")]
        public bool isDebug;

        [Tooltip("上报地址")]
        public string reportUrl; //上报地址

        [Tooltip("是否使用Profile系统")]
        public bool useProfile;

        [Tooltip("是否自动开启了LuaProfile")]
        public bool autoLuaProfile;

        [Tooltip("是否自动开启了LuaMemProfile")]
        public bool autoLuaMemProfile;

        [Tooltip("是否是使用了WebGL2")]
        public bool isUseWebGL2;


        /// <summary>
        /// Formats only the query endpoint, channel, platform type, SDK and WebGL2 flags for
        /// logging.
        /// </summary>
        public string GetInfo()
        {
            return string.Format("querUrl={0}, channelId={1}, platType={2}, needSdk = {3}, isWebGL2 = {4}", queryUrl, channelId, platType, needSDK, isUseWebGL2);
        }


        public string queryUrl = "http://203.0.113.63:6001/init-query.php";
        public string overrideUpdateUrl = "";
        public string channelId = "dev";
        public WebGLPlatType platType = WebGLPlatType.Editor;
    }
}
