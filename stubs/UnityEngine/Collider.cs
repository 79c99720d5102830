// Stand-in for the Unity engine: a trigger sphere around its object's position.
namespace UnityEngine
{
    public class Collider : Component
    {
        public float radius = 0.5f;
    }
}
