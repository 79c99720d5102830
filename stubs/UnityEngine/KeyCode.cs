// Stand-in for the Unity engine: the keys the game reads.
namespace UnityEngine
{
    public enum KeyCode
    {
        A,
        D,
        S,
        W,
        Z,
        X,
        C,
        V,
        Mouse0
    }
}
