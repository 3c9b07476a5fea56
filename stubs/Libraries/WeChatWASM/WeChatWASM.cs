// Stand-in for the WeChat mini-game SDK (WeChatWASM): only the members this project calls.
namespace WeChatWASM
{
    public partial class DeviceInfo
    {
        public string abi, model, system, platform, cpuType;
        public int memorySize;
    }

    public partial class ClientRect
    {
        public double bottom, height, left, right, top, width;
    }
}
