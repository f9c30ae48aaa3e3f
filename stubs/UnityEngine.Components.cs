/*
 * Engine stand-in (not Unity): the engine's components and assets as the scripts use them, kept
 * plain. Physics casts rays against enabled colliders taken as boxes around their transforms and
 * detects no contacts: whoever runs the scene delivers OnTriggerEnter / OnTriggerExit /
 * OnCollisionEnter with SendMessage. The Animator keeps its parameters and plays nothing; its
 * current state is set by the host. Audio keeps its play / pause / stop state; Texture2D encodes a
 * real PNG.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using BigGustave;
using StandIn;

namespace UnityEngine
{
    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point;
        public float distance;
        public Transform transform { get { return collider.transform; } }
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);

        /// <summary>The nearest enabled collider box on the ray within maxDistance; a box that holds
        /// the origin is not hit.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit();
            Vector3 d = direction.normalized;
            float best = maxDistance;
            foreach (Collider c in Engine.Live<Collider>().Where(c => c.enabled))
            {
                Vector3 lo, hi;
                c.Bounds(out lo, out hi);
                bool inside = origin.x > lo.x && origin.x < hi.x && origin.y > lo.y && origin.y < hi.y && origin.z > lo.z && origin.z < hi.z;
                float enter = Enter(origin, d, lo, hi);
                if (inside || enter < 0 || enter > best) continue;
                best = enter;
                hitInfo = new RaycastHit { collider = c, point = origin + d * enter, distance = enter };
            }
            return hitInfo.collider != null;
        }

        /// <summary>How far along the ray it enters the box lo..hi (0 if it starts inside), or -1
        /// if it misses.</summary>
        internal static float Enter(Vector3 origin, Vector3 d, Vector3 lo, Vector3 hi)
        {
            float enter = 0, exit = float.MaxValue;
            for (int axis = 0; axis < 3; axis++)
            {
                float o = Axis(origin, axis), dir = Axis(d, axis), min = Axis(lo, axis), max = Axis(hi, axis);
                if (System.Math.Abs(dir) < 1e-7f)
                {
                    if (o < min || o > max) return -1;
                    continue;
                }
                float t1 = (min - o) / dir, t2 = (max - o) / dir;
                enter = System.Math.Max(enter, System.Math.Min(t1, t2));
                exit = System.Math.Min(exit, System.Math.Max(t1, t2));
            }
            return exit < enter ? -1 : enter;
        }

        static float Axis(Vector3 v, int axis) { return axis == 0 ? v.x : axis == 1 ? v.y : v.z; }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public Transform transform { get { return collider == null ? null : collider.transform; } }
    }

    public static class Physics2D
    {
        /// <summary>The nearest enabled 2D collider box on the endless ray, a box that holds the
        /// origin first; with a zero direction, the box that holds the origin.</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
        {
            RaycastHit2D hit = new RaycastHit2D();
            float best = float.MaxValue;
            foreach (Collider2D c in Engine.Live<Collider2D>().Where(c => c.enabled))
            {
                Vector3 half = new Vector3(c.size.x / 2, c.size.y / 2, 1), at = c.transform.position;
                float enter = Physics.Enter(new Vector3(origin.x, origin.y, at.z), new Vector3(direction.x, direction.y, 0), at - half, at + half);
                if (enter < 0 || enter >= best) continue;
                best = enter;
                hit.collider = c;
            }
            return hit;
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        /// <summary>The box, centred on the transform's position plus center.</summary>
        public Vector3 center, size = Vector3.one;

        internal void Bounds(out Vector3 lo, out Vector3 hi)
        {
            Vector3 c = transform.position + center;
            lo = c - size / 2;
            hi = c + size / 2;
        }
    }

    public class Collider2D : Behaviour
    {
        public Vector2 size = new Vector2(1, 1);
    }

    /// <summary>A contact, as the host hands it to OnCollisionEnter.</summary>
    public class Collision
    {
        public GameObject gameObject;
        public Collision(GameObject other) { gameObject = other; }
    }

    public class ControllerColliderHit
    {
        public GameObject gameObject;
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity, angularVelocity;
        public bool isKinematic;
        public bool detectCollisions = true;
    }

    public class CharacterController : Collider
    {
        public float stepOffset = 0.3f;
        /// <summary>Set by the host: whether the controller stands on ground.</summary>
        public bool isGrounded { get; set; } = true;
        public Vector3 velocity { get; private set; }

        /// <summary>Moves the transform; a grounded controller does not sink.</summary>
        public void Move(Vector3 motion)
        {
            if (!enabled) return;
            if (isGrounded && motion.y < 0) motion.y = 0;
            transform.position += motion;
            velocity = Time.deltaTime > 0 ? motion / Time.deltaTime : Vector3.zero;
        }
    }

    public struct AnimatorStateInfo
    {
        readonly string state;
        internal AnimatorStateInfo(string state) { this.state = state; }
        public bool IsName(string name) { return state == name; }
    }

    public class Animator : Behaviour
    {
        /// <summary>Set by the host: the state that the animator is in.</summary>
        public string currentState = "";
        readonly Dictionary<int, bool> parameters = new Dictionary<int, bool>();

        /// <summary>The same id for the same name (FNV-1a).</summary>
        public static int StringToHash(string name)
        {
            uint h = 2166136261;
            foreach (char c in name) h = (h ^ c) * 16777619;
            return (int)h;
        }

        public void SetBool(int id, bool value) { parameters[id] = value; }
        public void SetBool(string name, bool value) { SetBool(StringToHash(name), value); }
        /// <summary>A trigger stays set, as nothing here plays the transition that uses it.</summary>
        public void SetTrigger(int id) { parameters[id] = true; }
        public void SetTrigger(string name) { SetTrigger(StringToHash(name)); }
        /// <summary>Reads a bool or a trigger.</summary>
        public bool GetBool(string name)
        {
            bool v;
            return parameters.TryGetValue(StringToHash(name), out v) && v;
        }
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo(currentState); }
    }

    public class NavMeshPath
    {
        public Vector3[] corners = new Vector3[0];
    }

    public class NavMeshAgent : Behaviour
    {
        /// <summary>A straight path from the agent to the target.</summary>
        public bool CalculatePath(Vector3 targetPosition, NavMeshPath path)
        {
            path.corners = new[] { transform.position, targetPosition };
            return true;
        }
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop, playOnAwake;
        public float volume = 1;
        public bool isPlaying { get; private set; }

        public void Play() { isPlaying = true; }
        public void Pause() { isPlaying = false; }
        public void Stop() { isPlaying = false; }
    }

    public class Sprite : Object { }

    public class Texture : Object { }

    public class Texture2D : Texture
    {
        readonly Color[] pixels;
        public int width { get; private set; }
        public int height { get; private set; }

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
            pixels = Enumerable.Repeat(new Color(1, 1, 1), width * height).ToArray();
        }
        public void SetPixel(int x, int y, Color color) { pixels[y * width + x] = color; }

        public byte[] EncodeToPNG()
        {
            PngBuilder png = PngBuilder.Create(width, height, true);
            for (int y = 0; y < height; y++)
                for (int x = 0; x < width; x++)
                {
                    Color c = pixels[y * width + x];
                    // PNG rows run top down, the texture's bottom up.
                    png.SetPixel(new Pixel(Byte(c.r), Byte(c.g), Byte(c.b), Byte(c.a), false), x, height - 1 - y);
                }
            using (MemoryStream stream = new MemoryStream())
            {
                png.Save(stream);
                return stream.ToArray();
            }
        }
        static byte Byte(float f) { return (byte)System.Math.Round(Mathf.Clamp01(f) * 255); }
    }

    public class Material : Object
    {
        readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
        public Texture GetTexture(string propertyName)
        {
            Texture t;
            return textures.TryGetValue(propertyName, out t) ? t : null;
        }
        public void SetTexture(string propertyName, Texture texture) { textures[propertyName] = texture; }
    }

    public class Renderer : Component
    {
        public Material material;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
    }

    public class Camera : Behaviour
    {
        float? fixedAspect;
        public float orthographicSize = 5;

        /// <summary>The first enabled camera on an active object tagged MainCamera.</summary>
        public static Camera main
        {
            get { return Engine.Live<Camera>().FirstOrDefault(c => c.enabled && c.CompareTag("MainCamera")); }
        }

        public float aspect
        {
            get { return fixedAspect ?? (float)Screen.width / Screen.height; }
            set { fixedAspect = value; }
        }

        /// <summary>Maps a screen point to the world as an orthographic camera facing +z does.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3(c.x + (p.x / Screen.width * 2 - 1) * orthographicSize * aspect,
                c.y + (p.y / Screen.height * 2 - 1) * orthographicSize, c.z + p.z);
        }
    }

    public class GUITexture : Behaviour
    {
        public Rect pixelInset;

        /// <summary>Placed as the engine places a GUI texture: the transform's x and y are a fraction
        /// of the screen, and the inset is added in pixels.</summary>
        public Rect GetScreenRect()
        {
            Vector3 p = transform.position;
            return new Rect(p.x * Screen.width + pixelInset.x, p.y * Screen.height + pixelInset.y, pixelInset.width, pixelInset.height);
        }
    }

    public class GUIText : Behaviour
    {
        public string text = "";
    }
}
