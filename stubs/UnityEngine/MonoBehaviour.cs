// Stand-in for the Unity engine: a script; the engine calls its Awake, Start, FixedUpdate, Update
// and trigger methods by name.
namespace UnityEngine
{
    public class MonoBehaviour : Component
    {
        internal bool started;
    }
}
