// Stand-in for the Unity engine: marks what the scene or prefab fills in.
namespace UnityEngine
{
    public class SerializeField : System.Attribute
    {
    }
}
