/*
 * Kinds of command-line switch; Simple is zero and the rest count up by position.
 */
namespace SevenZip.CommandLineParser
{
    public enum SwitchType
    {
        Simple = 0,
        PostMinus,
        LimitedPostString,
        UnLimitedPostString,
        PostChar,
    }
}
