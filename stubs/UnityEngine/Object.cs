// Stand-in for the Unity engine: the base of everything that lives in a scene.
namespace UnityEngine
{
    public class Object
    {
        public string name;

        public static GameObject Instantiate(GameObject original)
        {
            return Engine.Copy(original);
        }

        // Takes effect at the end of the frame.
        public static void Destroy(Object obj)
        {
            Engine.Destroy((GameObject)obj, false);
        }

        public static void DestroyImmediate(Object obj)
        {
            Engine.Destroy((GameObject)obj, true);
        }

        public static T[] FindObjectsOfType<T>()
        {
            return Engine.Running<T>().ToArray();
        }
    }
}
