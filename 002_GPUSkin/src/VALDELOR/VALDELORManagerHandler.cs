/*
 * Relays requests from the game to host-platform JS functions and routes their answers back to C#
 * handlers through one persistent singleton. A caller registers an Action<string> under a callback
 * id in YYCallbackResultList and passes that id with the request. The JS side later calls
 * GetYYCallbackResult with JSON naming the id, and the result type decides whether the handler
 * runs, is dropped, or both. Most entry points return early unless WebGLChannelAgent.NeedSDK() is
 * true, but copyToClipboard, OpenWebView, SetBuglyMsg and IsQQ skip that check. SDK configuration
 * is parsed once and cached.
 */
namespace VALDELOR
{
    using LuaInterface;
    using System;
    using System.Collections.Generic;
    using UnityEngine;
    using UnityEngine.SceneManagement;
    using Json.Analysis;

    public class VALDELORManagerHandler : MonoBehaviour
    {
        /// <summary>
        /// Set on first Instance access and cleared in OnDestroy, so a later access builds a fresh
        /// object.
        /// </summary>
        private static VALDELORManagerHandler instance;
        /// <summary>
        /// Stays null until GetSdkConfig parses non-empty text; an empty fetch is not cached, so
        /// the next call fetches again.
        /// </summary>
        private JsonObject sdkConfig = null;
        /// <summary>
        /// Maps callback id to handler and is created lazily by the first registering method. The
        /// fixed ids "navigaCallBack" and "JS_YY_CopyToClipboard" stay registered, while generated
        /// ids are removed once a non-"complete" result arrives.
        /// </summary>
        private Dictionary<string, Action<string>> YYCallbackResultList;
        public static VALDELORManagerHandler Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new GameObject(typeof(VALDELORManagerHandler).Name).AddComponent<VALDELORManagerHandler>();   //测试代码，保证每个场景都有一个对象
                    // Keeps the object, and with it the callback map, alive across scene loads.
                    DontDestroyOnLoad(instance.gameObject);
                }
                return instance;
            }
        }

        protected void OnDestroy()
        {
            if (instance != null)
            {
                instance = null;
            }
        }

        /// <summary>
        /// Builds an id from the dictionary count plus Random.value. For example, a count of 3 and
        /// a roll of 0.42 give "3.42". On a clash it bumps the integer part and rolls again until
        /// the key is unused.
        /// </summary>
        private string GetCallbackId<T>(Dictionary<string, T> dict)
        {
            //获取一个不重复的ID
            int id = dict.Count;
            string res = (id + UnityEngine.Random.value).ToString();
            while (dict.ContainsKey(res))
            {
                id += 1;
                res = (id + UnityEngine.Random.value).ToString();
            }
            return res;
        }

        private static void JS_YY_SetNavigaCallBack(string callbackId)
        {
        }

        private static void JS_YY_InitAdapter(string channelid, string callbackId)
        {
        }

        private static void JS_YY_SetQueryData(string msg)
        {
        }

        private static void JS_YY_PostFunMessage(string type, string arg, string callbackId)
        {
        }

        private static string JS_YY_GetSdkConfig()
        {
            return "{\"pkg\":\"1.0\",\"channelid\":\"hqk\",\"queryUrl\":\"https://query.gamestudio.example/hqk/query.php\",\"loadingImgUrl\":\"https://cdn.gamestudio.example/wc08/cn/h5/adapter/StreamingAssets/default/loading.jpg\",\"loginImgUrl\":\"\",\"logoImgUrl\":\"\",\"data\":{\"quickChannelCode\":\"4151\",\"abc\":\"2321\"}}";
        }

        private static void JS_YY_CopyToClipboard(string txt, string callbackId)
        {
        }

        private static void JS_YY_OpenWebView(string urls)
        {
        }

        private static void JS_YY_SetBuglyMsg(string msg)
        {
        }

        private static bool JS_YY_IS_QQ()
        {
            return false;
        }

        /// <summary>
        /// Expects JSON carrying callbackId, type and res fields, parsed with JsonUtility into
        /// YYJSCallback. Unknown ids are ignored.
        /// </summary>
        [NoToLua]//获取到JS层的回调
        public void GetYYCallbackResult(string msg)
        {
            if (!WebGLChannelAgent.NeedSDK())
            {
                return;
            }

            if (!string.IsNullOrEmpty(msg) && YYCallbackResultList != null)
            {
                YYJSCallback cbObj = JsonUtility.FromJson<YYJSCallback>(msg);
                string callbackId = cbObj.callbackId;
                string resType = cbObj.type;
                string res = cbObj.res;
                if (YYCallbackResultList.ContainsKey(callbackId))
                {
                    var callback = YYCallbackResultList[callbackId];
                    // "complete" runs the handler but keeps it, so repeated results reach it
                    // again. "delete" drops it without running it. Any other type runs it once and
                    // then removes it.
                    if (resType == "complete")
                    {
                        if (callback != null)
                            callback(res);
                    }
                    else if (resType == "delete") //直接删除
                    {
                        YYCallbackResultList.Remove(callbackId);
                    }
                    else
                    {
                        if (callback != null)
                            callback(res);
                        YYCallbackResultList.Remove(callbackId);
                    }
                }
            }
        }
        
        [NoToLua]
        public void SetNavigaCallBack(Action<string> option)
        {
            if (!WebGLChannelAgent.NeedSDK())
            {
                return;
            }
            
            if (YYCallbackResultList == null)
            {
                YYCallbackResultList = new Dictionary<string, Action<string>>();
            }
            
            Action<string> callback = option;
            if (callback == null)
            {
                // A null handler returns after the map exists, and the JS side is never told.
                return;
            }

            string callbackId = "navigaCallBack";
            // With a fixed id, only the first handler is kept; later handlers are ignored,
            // although the JS call still repeats.
            if (!YYCallbackResultList.ContainsKey(callbackId))
            {
                YYCallbackResultList.Add(callbackId, callback);
            }
            JS_YY_SetNavigaCallBack(callbackId);
        }
        
        public void SetQueryData(string str)
        {
            if (!WebGLChannelAgent.NeedSDK())
            {
                return;
            }
            JS_YY_SetQueryData(str);
        }

        public void PostFunMessage(string funName, string arg, Action<string> option = null) 
        {
            if (!WebGLChannelAgent.NeedSDK())
            {
                return;
            }
            if (YYCallbackResultList == null)
            {
                YYCallbackResultList = new Dictionary<string, Action<string>>();
            }
            // Stays empty when no handler is given, so no entry is registered for this call.
            string callbackId = "";

            Action<string> callback = option;
            if (callback != null)
            {
                callbackId = GetCallbackId(YYCallbackResultList);
                YYCallbackResultList.Add(callbackId, callback);
            }
            JS_YY_PostFunMessage(funName, arg, callbackId);
        }

        public JsonObject GetSdkConfig()
        {
            if(sdkConfig == null)
            {
                // Returns a fixed JSON object with pkg, channelid, several URLs and a nested data
                // object.
                string txt = JS_YY_GetSdkConfig();
                if (string.IsNullOrEmpty(txt))
                {
                    // Logs whether the text was null or empty before returning null.
                    Debug.LogErrorFormat("[VALDELORManagerHandler] 获取到的Json为空，请检查{0}:{1}:{2}", txt == null, txt == "", txt);
                    return null;
                }
                sdkConfig = (JsonObject)JsonConvert.AnalysisJson(txt);
            }
            return sdkConfig;
        }

        public string GetSdkConfigJsonStr()
        {
            // Fetches the raw text again on every call and bypasses the sdkConfig cache.
            return JS_YY_GetSdkConfig();
        }

        public void copyToClipboard(string txt, Action<string> option = null) 
        {
            if (YYCallbackResultList == null)
            {
                YYCallbackResultList = new Dictionary<string, Action<string>>();
            }

            Action<string> callback = option;
            // Without a handler the text is still copied, with no callback id passed.
            if (callback == null)
            {
                JS_YY_CopyToClipboard(txt, "");
                return;
            }

            string callbackId = "JS_YY_CopyToClipboard";
            if (!YYCallbackResultList.ContainsKey(callbackId))
            {
                YYCallbackResultList.Add(callbackId, callback);
            }
            JS_YY_CopyToClipboard(txt, callbackId);
        }
        
        public void OpenWebView(string url)
        {
            JS_YY_OpenWebView(url);
        }
        
        [NoToLua]
        public void SetBuglyMsg(string msg)
        {
            JS_YY_SetBuglyMsg(msg);
        }
        
        [NoToLua]
        public bool IsQQ()
        {
            // Returns whatever the JS check reports, which is always false here.
            return JS_YY_IS_QQ();
        }
    }

}
