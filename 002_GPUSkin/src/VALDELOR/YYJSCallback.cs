namespace VALDELOR
{
    // JS层回调结果: callbackId 回调id, type 结果类型(complete/delete/其他), res 结果内容
    [System.Serializable]
    public class YYJSCallback
    {
        public string callbackId;
        public string type;
        public string res;
    }
}
