// Stand-in for UnityEngine's SendMessageOptions: whether a message with no receiver is an error (written from the game's calls).
namespace UnityEngine
{
    public enum SendMessageOptions
    {
        RequireReceiver = 0,
        DontRequireReceiver = 1
    }
}
