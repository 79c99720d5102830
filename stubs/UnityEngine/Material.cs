// Stand-in for the Unity engine: the tint a renderer draws with.
namespace UnityEngine
{
    public class Material : Object
    {
        public Color color = Color.white;
    }
}
