// Stand-in for the Unity engine: the camera, rendering, physics, animation and audio components that
// the game's scripts call. Own code written from those calls. They keep their state (enabled, clip,
// material, texture, velocity) and play or draw nothing.
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        // The screen is 1080 by 1920 pixels, 100 pixels to a world unit at any depth.
        const float CenterX = 540f;
        const float CenterY = 960f;
        const float PixelsPerUnit = 100f;

        public float fieldOfView { get; set; } = 60f;

        public static Camera main
        {
            get
            {
                foreach (Camera camera in Engine.Find<Camera>())
                {
                    if (camera.gameObject.tag == "MainCamera")
                    {
                        return camera;
                    }
                }
                return null;
            }
        }

        /// <summary>x and y in pixels along the camera's right and up, z the depth along its forward.</summary>
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 offset = position - transform.position;
            Quaternion rotation = transform.rotation;
            return new Vector3(CenterX + Vector3.Dot(offset, rotation * Vector3.right) * PixelsPerUnit,
                CenterY + Vector3.Dot(offset, rotation * Vector3.up) * PixelsPerUnit,
                Vector3.Dot(offset, rotation * Vector3.forward));
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Quaternion rotation = transform.rotation;
            return transform.position + rotation * Vector3.right * ((position.x - CenterX) / PixelsPerUnit)
                + rotation * Vector3.up * ((position.y - CenterY) / PixelsPerUnit)
                + rotation * Vector3.forward * position.z;
        }
    }

    public class Texture : Object
    {
    }

    public class Material : Object
    {
        public Texture mainTexture { get; set; }
    }

    public class Renderer : Component
    {
        public Material[] sharedMaterials { get; set; } = new Material[1];

        public Material material
        {
            get => sharedMaterials[0];
            set
            {
                var materials = (Material[])sharedMaterials.Clone();
                materials[0] = value;
                sharedMaterials = materials;
            }
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class Collision
    {
        public Collision(GameObject other)
        {
            gameObject = other;
        }

        public GameObject gameObject { get; }
    }

    public class Animator : Behaviour
    {
        public void SetTrigger(string name)
        {
        }
    }

    public class Animation : Behaviour
    {
        public void CrossFade(string animation)
        {
        }
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }

        public void Play()
        {
        }

        public void PlayOneShot(AudioClip clip)
        {
        }
    }

    public class AudioListener : Behaviour
    {
        public static bool pause { get; set; }
        public static float volume { get; set; } = 1f;
    }
}
