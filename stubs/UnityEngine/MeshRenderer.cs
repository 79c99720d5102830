// Stand-in for the Unity engine: draws its object; each renderer has a material of its own.
namespace UnityEngine
{
    public class MeshRenderer : Component
    {
        public Material material = new Material();
    }
}
