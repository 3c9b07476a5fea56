/*
 * Message codes, where zero means a Unity reflection method was not found.
 */
namespace Beebyte.Obfuscator
{
    public enum MessageCode
    {
        UnityReflectionMethodNotFound = 0,
    }
}
