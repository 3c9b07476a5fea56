/*
 * Authentication schemes. Unknown is 0, the value of an unset field.
 */
namespace BestHTTP.Authentication
{
    public enum AuthenticationTypes
    {
        Unknown,
        Basic,
        Digest,
    }
}
