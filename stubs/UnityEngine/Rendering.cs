// Part of the plain stand-in for the Unity engine (Unity can't run here): rendering placeholders (nothing is drawn).
namespace UnityEngine
{
    public class Shader : Object
    {
        /// <summary>
        /// Any name gives a new Shader here, whereas Unity's Shader.Find returns null when no
        /// shader of that name is found.
        /// </summary>
        public static Shader Find(string name) { return new Shader { name = name }; }
    }

    public class Material : Object
    {
        public Shader shader;
        public Color color = Color.white;
        internal Renderer owner;
        public Material(Shader shader) { this.shader = shader; name = shader != null ? shader.name : ""; }
        public Material(Material source) { shader = source.shader; color = source.color; name = source.name; }
    }

    public class Renderer : Component
    {
        bool isEnabled = true;
        Material current;
        public bool enabled { get { return isEnabled; } set { isEnabled = value; } }
        public Material sharedMaterial { get { return current; } set { current = value; } }

        // The renderer's own copy: made on first use (and again for a copy made by Instantiate).
        public Material material
        {
            get
            {
                if (current != null && !ReferenceEquals(current.owner, this))
                    current = new Material(current) { owner = this, name = current.name + " (Instance)" };
                return current;
            }
            set { current = value; }
        }
    }

    public class MeshRenderer : Renderer { }

    public class Light : Behaviour
    {
        public Color color = Color.white;
        public float intensity = 1f;
    }

    public class Camera : Behaviour
    {
        public static Camera main
        {
            get
            {
                foreach (Camera c in FindObjectsOfType<Camera>())
                    if (c.enabled && c.CompareTag("MainCamera")) return c;
                return null;
            }
        }
    }

    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        public Vector2 pivot { get; private set; }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite { texture = texture, rect = rect, pivot = pivot };
        }
    }
}
