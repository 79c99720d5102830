// Stand-in for the Unity engine: a HUD label.
namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }
}
