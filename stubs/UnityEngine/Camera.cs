// Stand-in for the Unity engine: a top-down orthographic camera. World x runs along screen x and
// world z along screen y; screen z is the depth below the camera.
namespace UnityEngine
{
    public class Camera : Component
    {
        public int pixelWidth;
        public int pixelHeight;

        // Half the view's height in world units.
        public float orthographicSize;

        private float PixelsPerUnit
        {
            get { return this.pixelHeight / (2f * this.orthographicSize); }
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 eye = this.transform.position;
            return new Vector3((position.x - eye.x) * this.PixelsPerUnit + this.pixelWidth / 2f, (position.z - eye.z) * this.PixelsPerUnit + this.pixelHeight / 2f, eye.y - position.y);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Vector3 eye = this.transform.position;
            return new Vector3((position.x - this.pixelWidth / 2f) / this.PixelsPerUnit + eye.x, eye.y - position.z, (position.y - this.pixelHeight / 2f) / this.PixelsPerUnit + eye.z);
        }
    }
}
