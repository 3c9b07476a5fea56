/*
 * Whether a button is enabled always, only in play mode, or only outside it.
 */
namespace SrpEngine.EasyButtons
{
    public enum ButtonMode
    {
        AlwaysEnabled = 0,
        EnabledInPlayMode = 1,
        DisabledInPlayMode = 2,
        AlwaysClickable = AlwaysEnabled,
    }
}
