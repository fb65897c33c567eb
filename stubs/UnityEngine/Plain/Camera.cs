// Stand-in for UnityEngine.Camera and CameraClearFlags (Unity engine): keeps its settings, renders nothing; WorldToScreenPoint is real perspective maths.
using System;

namespace UnityEngine
{
    public enum CameraClearFlags
    {
        Skybox = 1,
        Color = 2,
        SolidColor = 2,
        Depth = 3,
        Nothing = 4
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        public float nearClipPlane = 0.3f;
        public float farClipPlane = 1000f;
        public float depth;
        public int cullingMask = -1;
        public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
        public Color backgroundColor = new Color(0.19f, 0.30f, 0.47f, 0f);
        public RenderTexture targetTexture;

        // The first enabled camera tagged "MainCamera", as in Unity.
        public static Camera main
        {
            get
            {
                foreach (Camera camera in Engine.Live<Camera>())
                {
                    if (camera.enabled && camera.CompareTag("MainCamera"))
                    {
                        return camera;
                    }
                }
                return null;
            }
        }

        public int pixelWidth
        {
            get { return targetTexture != null ? targetTexture.width : Screen.width; }
        }

        public int pixelHeight
        {
            get { return targetTexture != null ? targetTexture.height : Screen.height; }
        }

        // Renders nothing.
        public void Render()
        {
        }

        // Pixels from the bottom-left corner of the view; z is the distance along the view direction.
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float w = pixelWidth;
            float h = pixelHeight;
            float tanHalf = (float)Math.Tan(fieldOfView * 0.5f * Math.PI / 180.0);
            float aspect = h > 0f ? w / h : 1f;
            float z = local.z;
            if (Math.Abs(z) < 1e-6f)
            {
                z = z < 0f ? -1e-6f : 1e-6f;
            }
            float ndcX = local.x / (z * tanHalf * aspect);
            float ndcY = local.y / (z * tanHalf);
            return new Vector3((ndcX + 1f) * 0.5f * w, (ndcY + 1f) * 0.5f * h, local.z);
        }
    }
}
