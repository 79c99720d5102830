// Stand-in for the Unity engine: the engine's exception.
namespace UnityEngine
{
    public class UnityException : System.Exception
    {
        public UnityException(string message) : base(message)
        {
        }
    }
}
