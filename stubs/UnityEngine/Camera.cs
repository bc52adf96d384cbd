// Stand-ins for UnityEngine.Camera and RectTransformUtility: an orthographic camera over the 1080x1920 screen,
// looking along +z from its object's position; Camera.main is the active one tagged "MainCamera", as on the engine.
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        /// <summary>Half the height of the view in world units.</summary>
        [SerializeField] float m_OrthographicSize = 5f;

        public static Camera main => FindObjectsOfType<Camera>().FirstOrDefault(c => c.CompareTag("MainCamera"));

        public float orthographicSize { get => m_OrthographicSize; set => m_OrthographicSize = value; }

        public Rect pixelRect => new Rect(0f, 0f, Screen.width, Screen.height);

        public float aspect => (float)Screen.width / Screen.height;

        /// <summary>Screen pixels (z: distance in front of the camera) to a world point.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Vector3 eye = transform.position;
            float unitsPerPixel = 2f * m_OrthographicSize / Screen.height;
            return new Vector3(eye.x + (position.x - Screen.width / 2f) * unitsPerPixel,
                eye.y + (position.y - Screen.height / 2f) * unitsPerPixel,
                eye.z + position.z);
        }

        /// <summary>A world point to screen pixels (z: its distance in front of the camera).</summary>
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 eye = transform.position;
            float pixelsPerUnit = Screen.height / (2f * m_OrthographicSize);
            return new Vector3(Screen.width / 2f + (position.x - eye.x) * pixelsPerUnit,
                Screen.height / 2f + (position.y - eye.y) * pixelsPerUnit,
                position.z - eye.z);
        }
    }

    public static class RectTransformUtility
    {
        /// <summary>Without a camera (an overlay canvas) world points are screen pixels already.</summary>
        public static Vector2 WorldToScreenPoint(Camera cam, Vector3 worldPoint)
        {
            if (cam == null) return new Vector2(worldPoint.x, worldPoint.y);
            return cam.WorldToScreenPoint(worldPoint);
        }
    }
}
