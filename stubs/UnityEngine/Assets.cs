// Stand-in for Unity's asset types: TextAsset, ScriptableObject and blank art (Sprite, textures, Material, AudioClip, Font, Shader, ...).
using System;
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        private readonly byte[] m_Bytes;
        public TextAsset() : this("") { }
        public TextAsset(string text) { m_Bytes = Encoding.UTF8.GetBytes(text ?? ""); }
        internal TextAsset(byte[] bytes) { m_Bytes = bytes; }
        public string text { get { return Encoding.UTF8.GetString(m_Bytes); } }
        public byte[] bytes { get { return m_Bytes; } }
        public override string ToString() { return text; }
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject { return (T)CreateInstance(typeof(T)); }
        /// <summary>
        /// This stub only constructs the object. Unity also runs Awake and OnEnable on a new
        /// ScriptableObject.
        /// </summary>
        public static ScriptableObject CreateInstance(Type type) { return (ScriptableObject)Activator.CreateInstance(type, true); }
    }

    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
        internal Texture2D() { }
        /// <summary>
        /// Any non-empty data returns true here, and the size stays as it was. Unity decodes PNG or
        /// JPEG, resizes the texture, and returns false on data it cannot decode.
        /// </summary>
        public bool LoadImage(byte[] data) { return data != null && data.Length > 0; }
    }

    public class RenderTexture : Texture
    {
        public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; }
        internal RenderTexture() { }
        public bool Create() { return true; }
        public void Release() { }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        public Vector2 pivot { get; private set; }
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite { texture = texture, rect = rect, pivot = pivot, name = texture != null ? texture.name : "" };
        }
    }

    public class Material : Object
    {
        public Shader shader { get; set; }
        public Color color { get; set; } = Color.white;
        public Texture mainTexture { get; set; }
        public Material(Shader shader) { this.shader = shader; }
        public Material(Material source) { shader = source.shader; color = source.color; mainTexture = source.mainTexture; name = source.name; }
        internal Material() { }
        public void SetTexture(string name, Texture value) { if (name == "_MainTex") mainTexture = value; }
        public void SetTextureOffset(string name, Vector2 value) { }
    }

    public class Shader : Object
    {
        public static Shader Find(string name) { return new Shader { name = name }; }
    }

    public class AudioClip : Object
    {
        public float length { get { return 0f; } }
    }

    public class Font : Object { }
    public class RuntimeAnimatorController : Object { }
    public class Mesh : Object { }
}
