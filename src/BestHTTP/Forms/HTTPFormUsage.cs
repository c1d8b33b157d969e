/*
 * Form encoding choice; Automatic is 0 and therefore the default value.
 */
namespace BestHTTP.Forms
{
    public enum HTTPFormUsage : int
    {
        Automatic = 0,
        UrlEncoded = 1,
        Multipart = 2,
        Unity = 3,
    }
}
