// Stand-in for UnityEngine's Space: whether a rotation is about the object's own axes or the world's (written from the game's calls).
namespace UnityEngine
{
    public enum Space
    {
        World = 0,
        Self = 1
    }
}
