/*
 * Form encoding choices. Automatic is 0, the value of an unset field.
 */
namespace BestHTTP.Forms
{
    public enum HTTPFormUsage
    {
        Automatic,
        UrlEncoded,
        Multipart,
        Unity,
    }
}
