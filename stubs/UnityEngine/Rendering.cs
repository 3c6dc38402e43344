// Stand-in for Unity's rendering-side components (Camera, Renderer, SpriteRenderer, MeshRenderer, Material, Sprite,
// Animation, ParticleSystem). Written here from what the game calls; it is not the real Unity library. Nothing is
// drawn: these hold the values the game sets and reads.
namespace UnityEngine
{
    /// <summary>Orthographic, size 5, on a 1920x1080 screen.</summary>
    public class Camera : Behaviour
    {
        public float orthographicSize = 5;

        public static Camera main
        {
            get
            {
                foreach (Camera c in Engine.Active<Camera>())
                    if (c.enabled && c.CompareTag("MainCamera")) return c;
                return null;
            }
        }

        /// <summary>World units a pixel, the same on both axes.</summary>
        double UnitsPerPixel { get { return 2.0 * orthographicSize / Screen.height; } }

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3((float)(c.x + (p.x - Screen.width / 2) * UnitsPerPixel),
                (float)(c.y + (p.y - Screen.height / 2) * UnitsPerPixel), c.z + p.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 w)
        {
            Vector3 c = transform.position;
            return new Vector3((float)((w.x - c.x) / UnitsPerPixel + Screen.width / 2),
                (float)((w.y - c.y) / UnitsPerPixel + Screen.height / 2), w.z - c.z);
        }

        public Ray ScreenPointToRay(Vector3 p) { return new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, 0)), Vector3.forward); }
    }

    public struct Ray
    {
        public Vector3 origin { get; }
        public Vector3 direction { get; }
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
    }

    public class Material : Object
    {
        internal Renderer owner;
        public Color color { get; set; } = Color.white;
    }

    public class Sprite : Object { }

    public class Renderer : Component
    {
        [SerializeField] bool _enabled = true;
        [SerializeField] int _sortingOrder;
        Material _material;
        public bool enabled { get { return _enabled; } set { _enabled = value; } }
        public int sortingOrder { get { return _sortingOrder; } set { _sortingOrder = value; } }
        public Material material { get { return _material ?? (_material = new Material { owner = this }); } }
    }

    public class SpriteRenderer : Renderer
    {
        [SerializeField] Color _color = Color.white;
        [SerializeField] Sprite _sprite;
        public Color color { get { return _color; } set { _color = value; } }
        public Sprite sprite { get { return _sprite; } set { _sprite = value; } }
    }

    public class MeshRenderer : Renderer { }

    public enum WrapMode { Default = 0, Once = 1, Loop = 2 }

    /// <summary>Legacy animation: remembers the clip it was told to play.</summary>
    public class Animation : Behaviour
    {
        string _playing;
        public WrapMode wrapMode { get; set; }
        public bool Play() { return Play("default"); }
        public bool Play(string animation)
        {
            _playing = animation;
            return true;
        }
        public bool IsPlaying(string name) { return _playing == name && isActiveAndEnabled; }
    }

    public class ParticleSystem : Component
    {
        [SerializeField] Color _startColor = Color.white;
        [SerializeField] float _startSize = 1;
        public bool isPlaying { get; private set; }
        public Color startColor { get { return _startColor; } set { _startColor = value; } }
        public float startSize { get { return _startSize; } set { _startSize = value; } }
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }

        [SerializeField] bool _collisionEnabled;
        [SerializeField] bool _sendCollisionMessages;
        public CollisionModule collision { get { return new CollisionModule { system = this }; } }

        /// <summary>Off unless the scene sets it: a playing system sends OnParticleCollision only when its module
        /// is enabled and sends collision messages.</summary>
        public struct CollisionModule
        {
            internal ParticleSystem system;
            public bool enabled { get { return system._collisionEnabled; } set { system._collisionEnabled = value; } }
            public bool sendCollisionMessages { get { return system._sendCollisionMessages; } set { system._sendCollisionMessages = value; } }
        }
    }
}
