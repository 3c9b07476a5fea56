using System.IO;

/// <summary>
/// Asset encryption is not part of this build: assets are reported as not encrypted, paths
/// keep their names and nothing is decrypted.
/// </summary>
public static class EncryptMgr
{
    public static bool IsEncryptAsset()
    {
        return false;
    }

    public static string GetAliasResPath(string path)
    {
        return path;
    }

    public static string ReadEncryptFile(string path)
    {
        return File.ReadAllText(path);
    }

    public static string DecryptAgentAssets(string path)
    {
        return path;
    }
}
