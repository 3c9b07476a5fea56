namespace Game
{
    // 挂载对象的标记接口(GameObjectAttach)
    public interface IGameObjectAttach
    {
    }
}
