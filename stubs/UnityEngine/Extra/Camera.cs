// Stands in for the Unity engine: UnityEngine.Camera, which renders nothing.
using System.Linq;

namespace UnityEngine
{
    public sealed class Camera : Behaviour
    {
        public static Camera main
        {
            get { return FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled && c.CompareTag("MainCamera")); }
        }

        public Color backgroundColor { get; set; }
        public CameraClearFlags clearFlags { get; set; } = CameraClearFlags.Skybox;
        public int cullingMask { get; set; } = -1;
        public Rect rect { get; set; } = new Rect(0f, 0f, 1f, 1f);
        public float orthographicSize { get; set; } = 5f;
        public RenderTexture targetTexture { get; set; }

        public float aspect
        {
            get { return Screen.width * rect.width / (Screen.height * rect.height); }
        }

        public Vector3 ScreenToViewportPoint(Vector3 position)
        {
            return new Vector3(position.x / Screen.width, position.y / Screen.height, position.z);
        }

        /// <summary>
        /// Draws nothing, unlike Unity's Camera.Render, which renders the camera's view to its
        /// target.
        /// </summary>
        public void Render()
        {
        }
    }

    public enum CameraClearFlags
    {
        Skybox = 1,
        SolidColor = 2,
        Depth = 3,
        Nothing = 4
    }
}
