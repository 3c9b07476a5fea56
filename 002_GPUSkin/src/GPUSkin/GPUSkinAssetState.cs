namespace GPUSkin
{
    // 资源加载状态: None 未加载, Loading 加载中, Override 已加载并覆盖
    public enum GPUSkinAssetState
    {
        None = 0,
        Loading,
        Override,
    }

    // GPUSkinAnimState 的播放状态
    public enum StatePlayType
    {
        None = 0,
        Playing,
        Blending,
    }
}
