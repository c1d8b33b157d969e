/*
 * Authentication scheme tags; Unknown is 0, so it is the default value.
 */
namespace BestHTTP.Authentication
{
    public enum AuthenticationTypes : int
    {
        Unknown = 0,
        Basic = 1,
        Digest = 2,
    }
}
