// Stand-in for UnityEngine.Camera: an orthographic camera looking down +z, unrotated, showing orthographicSize
// world units above and below its position. Every scene of the game has a main camera; scenes aren't written here,
// so when the host made none, Camera.main creates one ("Main Camera", tagged MainCamera, at z = -10).
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;

        public static Camera main
        {
            get
            {
                foreach (Camera c in FindObjectsOfType<Camera>())
                    if (c.gameObject.tag == "MainCamera") return c;
                var go = new GameObject("Main Camera") { tag = "MainCamera" };
                go.transform.position = new Vector3(0f, 0f, -10f);
                return go.AddComponent<Camera>();
            }
        }

        // Screen pixels (0,0 bottom left) to world units; z is the distance in front of the camera.
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float halfHeight = orthographicSize;
            float halfWidth = halfHeight * Screen.width / Screen.height;
            Vector3 at = transform.position;
            return new Vector3(
                at.x + (position.x / Screen.width * 2f - 1f) * halfWidth,
                at.y + (position.y / Screen.height * 2f - 1f) * halfHeight,
                at.z + position.z);
        }
    }
}
