// Stand-in for the Unity engine: camera, renderers, particles, canvas group, audio source and box physics.
using System;

namespace UnityEngine
{
    // Orthographic and not rotated: a screen of Screen.width x Screen.height pixels shows 2 x orthographicSize units high.
    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;

        public static Camera main
        {
            get
            {
                // Returns the first active camera of any tag; Unity returns the first enabled
                // camera tagged MainCamera.
                Camera[] cams = FindObjectsOfType<Camera>();
                return cams.Length > 0 ? cams[0] : null;
            }
        }

        float PixelsPerUnit { get { return Screen.height / (2f * orthographicSize); } }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Vector3 cam = transform.position;
            return new Vector3(cam.x + (position.x - Screen.width / 2f) / PixelsPerUnit, cam.y + (position.y - Screen.height / 2f) / PixelsPerUnit, cam.z + position.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 cam = transform.position;
            return new Vector3((position.x - cam.x) * PixelsPerUnit + Screen.width / 2f, (position.y - cam.y) * PixelsPerUnit + Screen.height / 2f, position.z - cam.z);
        }
    }

    // A sprite one unit wide: its bounds are its position and scale.
    public class Renderer : Component
    {
        public bool enabled = true;

        public Bounds bounds { get { return new Bounds(transform.position, transform.localScale); } }
    }

    public class SpriteRenderer : Renderer
    {
        public Color color = Color.white;
    }

    public class ParticleSystem : Component
    {
        public float duration = 1f;
        float start_time = Time.time;

        public bool IsAlive()
        {
            return Time.time - start_time < duration;
        }
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha = 1f;
    }

    // No sound device: playing only marks it playing.
    public class AudioSource : Behaviour
    {
        public bool loop;
        /// <summary>
        /// Never turns false here; in Unity it does once the clip ends.
        /// </summary>
        public bool isPlaying;

        public void Play()
        {
            isPlaying = true;
        }
    }

    public class Collider : Component
    {
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
    }

    public struct RaycastHit
    {
        public Collider collider;
    }

    public static class Physics
    {
        // The nearest active box collider that the ray meets.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
        {
            hitInfo = new RaycastHit();
            float best = float.MaxValue;
            foreach (BoxCollider box in Object.FindObjectsOfType<BoxCollider>())
            {
                Bounds b = new Bounds(box.transform.position, box.size);
                float near = 0f, far = float.MaxValue;
                for (int i = 0; i < 3; i++)
                {
                    if (direction[i] == 0f)
                    {
                        if (origin[i] < b.min[i] || origin[i] > b.max[i])
                            far = -1f;
                        continue;
                    }
                    float t1 = (b.min[i] - origin[i]) / direction[i], t2 = (b.max[i] - origin[i]) / direction[i];
                    near = Math.Max(near, Math.Min(t1, t2));
                    far = Math.Min(far, Math.Max(t1, t2));
                }
                if (near <= far && near < best)
                {
                    best = near;
                    hitInfo.collider = box;
                }
            }
            return hitInfo.collider != null;
        }
    }
}
