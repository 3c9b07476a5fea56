/*
 * The layer numbers the game puts objects on (0..31, distinct). Lua reads the first seven through
 * GameLayersWrap; ActorRender, SceneCullingModels/Effects, YYShadowProject and ClickManager use the rest.
 */
public static class GameLayers
{
    public const int Default = 0;
    public const int Clickable = 8;
    public const int MainRole = 9;
    public const int Role = 10;
    public const int UI3D = 11;
    public const int UI3DTerrain = 12;
    public const int UIScene = 13;
    public const int CastShadow = 14;
    public const int Invisible = 15;
    public const int Walkable = 16;
    public const int ImportantCulling1 = 17;
    public const int ImportantCulling2 = 18;
    public const int ImportantCullingDec1 = 19;
    public const int ImportantCullingDec2 = 20;
    public const int ImportantCullingMax = 21;
}
