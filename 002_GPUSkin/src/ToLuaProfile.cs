/// <summary>
/// Static profiling hooks whose bodies are all empty, so every begin or end sample call does
/// nothing.
/// </summary>
public class ToLuaProfile
{
    public static void AddProfileBeginSample(string flag)
    {
    }

    public static void AddProfileEndSample(string flag)
    {
    }

    public static void AddProfileEndSample()
    {
    }

    public static void AddProfileMemBeginSample(string flag)
    {
    }

    public static void AddProfileMemEndSample()
    {
    }
}
