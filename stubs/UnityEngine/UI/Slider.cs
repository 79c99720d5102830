// Stand-in for the Unity engine: a HUD bar.
namespace UnityEngine.UI
{
    public class Slider : Component
    {
        public float value;
    }
}
