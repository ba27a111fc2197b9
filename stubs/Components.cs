// Stand-in for Unity's built-in components, assets and attributes (UnityEngine, UnityEngine.UI).
// Nothing is drawn or played: they hold the state that src/ sets and reads.
namespace UnityEngine
{
    /// <summary>Mass 1; the physics step in Engine moves it by its velocity.</summary>
    public class Rigidbody : Component
    {
        public Vector3 velocity;

        /// <summary>One physics step (0.02 s) of Unity's default force mode.</summary>
        public void AddForce(Vector3 force) => velocity += force * 0.02f;
    }

    /// <summary>One material, shared and own alike.</summary>
    public class Renderer : Component
    {
        public Material material = new Material();
        public Material sharedMaterial { get => material; set => material = value; }
    }

    /// <summary>Holds the main texture and its tiling; "_MainTex" is its only texture.</summary>
    public class Material : Object
    {
        public Texture mainTexture;
        public Vector2 mainTextureOffset, mainTextureScale = new Vector2(1f, 1f);

        public void SetTextureScale(string name, Vector2 scale) => mainTextureScale = scale;
    }

    /// <summary>A blank placeholder.</summary>
    public class Texture : Object { }

    /// <summary>Plays no sound: isPlaying shows that it was told to play.</summary>
    public class AudioSource : Component
    {
        public float pitch = 1f;
        public bool isPlaying { get; private set; }

        public void Play(ulong delay = 0) => isPlaying = true;
    }

    public class Collision
    {
        public ContactPoint[] contacts;
    }

    public struct ContactPoint
    {
        public Vector3 point, normal;
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    /// <summary>AddComponent adds the required type first when the object lacks it.</summary>
    public class RequireComponent : Attribute
    {
        public Type type;
        public RequireComponent(Type type) { this.type = type; }
    }
}

namespace UnityEngine.UI
{
    /// <summary>Writes its text as a line on standard output (the screen) when it changes.</summary>
    public class Text : Component
    {
        string shown;
        public string text
        {
            get => shown;
            set { if (value != shown) Console.WriteLine(shown = value); }
        }
    }
}
