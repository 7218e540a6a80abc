// Stand-in for Unity's cameras, renderers, materials, textures, GUI and Gizmos (no rendering: state only; the
// camera projection is computed for real).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Keeps camera, material, texture and renderer state without drawing anything. The camera's
    /// viewport, screen and world conversions are computed from its transform, its field of view or
    /// orthographic size, and its pixel rect. Camera.main picks the first live, enabled, active
    /// camera tagged MainCamera from the scene's camera list. Renderers hand out shared materials,
    /// or per-renderer copies once materials or material is first read.
    /// </summary>
    public enum CameraClearFlags { Skybox = 1, Color = 2, SolidColor = 2, Depth = 3, Nothing = 4 }
    public enum FilterMode { Point = 0, Bilinear = 1, Trilinear = 2 }
    public enum TextureWrapMode { Repeat = 0, Clamp = 1 }
    public enum TextureFormat { Alpha8 = 1, ARGB4444 = 2, RGB24 = 3, RGBA32 = 4, ARGB32 = 5, RGB565 = 7, DXT1 = 10, DXT5 = 12, RGBA4444 = 13 }
    public enum TextAnchor { UpperLeft = 0, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        public bool orthographic;
        public float orthographicSize = 5f;
        public float nearClipPlane = 0.3f;
        public float farClipPlane = 1000f;
        public float depth;
        public int cullingMask = -1;
        public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
        public Color backgroundColor = new Color(0.19f, 0.3f, 0.47f, 0f);
        public RenderTexture targetTexture;
        public Rect rect = new Rect(0, 0, 1, 1);
        float m_Aspect = -1f;

        public static Camera main
        {
            get
            {
                foreach (Camera c in Scene.s_Cameras)
                    if (!c.m_Destroyed && c.m_Enabled && c.m_GameObject.CompareTag("MainCamera") && c.m_GameObject.activeInHierarchy) return c;
                return null;
            }
        }
        /// <summary>
        /// Camera.current gives Camera.main here, unlike Unity, where it is the camera now
        /// rendering and null outside rendering callbacks.
        /// </summary>
        public static Camera current { get { return main; } }
        public static Camera[] allCameras
        {
            get
            {
                var list = new List<Camera>();
                foreach (Camera c in Scene.s_Cameras) if (!c.m_Destroyed && c.m_Enabled && c.m_GameObject.activeInHierarchy) list.Add(c);
                return list.ToArray();
            }
        }
        public static int allCamerasCount { get { return allCameras.Length; } }

        public int pixelWidth { get { return (int)((targetTexture != null ? targetTexture.width : Screen.width) * rect.width); } }
        public int pixelHeight { get { return (int)((targetTexture != null ? targetTexture.height : Screen.height) * rect.height); } }
        public Rect pixelRect { get { float w = targetTexture != null ? targetTexture.width : Screen.width, h = targetTexture != null ? targetTexture.height : Screen.height; return new Rect(rect.x * w, rect.y * h, rect.width * w, rect.height * h); } }
        public float aspect { get { return m_Aspect > 0 ? m_Aspect : (pixelHeight > 0 ? (float)pixelWidth / pixelHeight : 1f); } set { m_Aspect = value; } }
        public void ResetAspect() { m_Aspect = -1f; }
        /// <summary>
        /// Render does nothing in this stub, unlike Unity, which renders the camera into its
        /// target.
        /// </summary>
        public void Render() { }

        float ViewHeight(float z) { return orthographic ? orthographicSize * 2f : 2f * z * Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad); }

        public Vector3 WorldToViewportPoint(Vector3 p)
        {
            Vector3 l = Quaternion.Inverse(transform.rotation) * (p - transform.position);
            float h = ViewHeight(l.z), w = h * aspect;
            if (Math.Abs(h) < 1e-12f) return new Vector3(0.5f, 0.5f, l.z);
            return new Vector3(l.x / w + 0.5f, l.y / h + 0.5f, l.z);
        }
        public Vector3 ViewportToWorldPoint(Vector3 v)
        {
            float h = ViewHeight(v.z), w = h * aspect;
            return transform.position + transform.rotation * new Vector3((v.x - 0.5f) * w, (v.y - 0.5f) * h, v.z);
        }
        public Vector3 ViewportToScreenPoint(Vector3 v) { Rect r = pixelRect; return new Vector3(r.x + v.x * r.width, r.y + v.y * r.height, v.z); }
        public Vector3 ScreenToViewportPoint(Vector3 s) { Rect r = pixelRect; return new Vector3((s.x - r.x) / r.width, (s.y - r.y) / r.height, s.z); }
        public Vector3 WorldToScreenPoint(Vector3 p) { return ViewportToScreenPoint(WorldToViewportPoint(p)); }
        public Vector3 ScreenToWorldPoint(Vector3 s) { return ViewportToWorldPoint(ScreenToViewportPoint(s)); }
        public Ray ViewportPointToRay(Vector3 v)
        {
            Vector3 a = ViewportToWorldPoint(new Vector3(v.x, v.y, nearClipPlane)), b = ViewportToWorldPoint(new Vector3(v.x, v.y, farClipPlane));
            return new Ray(a, b - a);
        }
        public Ray ScreenPointToRay(Vector3 s) { return ViewportPointToRay(ScreenToViewportPoint(s)); }
    }

    public class Shader : Object
    {
        /// <summary>
        /// Find builds a new Shader for any name here, unlike Unity, which returns null when no
        /// shader by that name exists.
        /// </summary>
        public static Shader Find(string name) { return new Shader { name = name }; }
    }

    public class Material : Object
    {
        public Shader shader;
        public Texture mainTexture;
        public Vector2 mainTextureOffset, mainTextureScale = Vector2.one;
        public int renderQueue = -1;
        readonly Dictionary<string, object> m_Props = new Dictionary<string, object>();
        Material() { }
        public Material(Shader shader) { this.shader = shader; name = shader != null ? shader.name : ""; }
        public Material(Material source)
        {
            shader = source.shader; mainTexture = source.mainTexture; mainTextureOffset = source.mainTextureOffset;
            mainTextureScale = source.mainTextureScale; renderQueue = source.renderQueue; name = source.name;
            foreach (var kv in source.m_Props) m_Props[kv.Key] = kv.Value;
        }
        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
        public void SetColor(string propertyName, Color c) { m_Props[propertyName] = c; }
        public Color GetColor(string propertyName) { return m_Props.TryGetValue(propertyName, out object v) && v is Color c ? c : Color.white; }
        public void SetFloat(string propertyName, float f) { m_Props[propertyName] = f; }
        public float GetFloat(string propertyName) { return m_Props.TryGetValue(propertyName, out object v) && v is float f ? f : 0f; }
        public void SetTexture(string propertyName, Texture t) { if (propertyName == "_MainTex") mainTexture = t; else m_Props[propertyName] = t; }
        public Texture GetTexture(string propertyName) { return propertyName == "_MainTex" ? mainTexture : m_Props.TryGetValue(propertyName, out object v) ? v as Texture : null; }
        /// <summary>
        /// This gives true for _MainTex and _Color on any material, and otherwise only for
        /// properties that have been set, whereas Unity reports the properties the material's
        /// shader declares.
        /// </summary>
        public bool HasProperty(string propertyName) { return propertyName == "_MainTex" || propertyName == "_Color" || m_Props.ContainsKey(propertyName); }
    }

    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
        public FilterMode filterMode = FilterMode.Bilinear;
        public TextureWrapMode wrapMode = TextureWrapMode.Repeat;
        public int anisoLevel = 1;
    }

    public class Texture2D : Texture
    {
        public TextureFormat format = TextureFormat.RGBA32;
        Texture2D() { }
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
        public Texture2D(int width, int height, TextureFormat format, bool mipmap) { this.width = width; this.height = height; this.format = format; }
        // Reads the size from a PNG or JPEG header; the pixels are not kept.
        public bool LoadImage(byte[] data)
        {
            if (data == null || data.Length < 24) return false;
            if (data[0] == 0x89 && data[1] == 'P' && data[2] == 'N' && data[3] == 'G')
            {
                width = (data[16] << 24) | (data[17] << 16) | (data[18] << 8) | data[19];
                height = (data[20] << 24) | (data[21] << 16) | (data[22] << 8) | data[23];
                return true;
            }
            if (data[0] == 0xFF && data[1] == 0xD8)
            {
                for (int i = 2; i + 8 < data.Length;)
                {
                    if (data[i] != 0xFF) { i++; continue; }
                    byte m = data[i + 1];
                    if (m >= 0xC0 && m <= 0xC3) { height = (data[i + 5] << 8) | data[i + 6]; width = (data[i + 7] << 8) | data[i + 8]; return true; }
                    i += 2 + ((data[i + 2] << 8) | data[i + 3]);
                }
            }
            return false;
        }
        public void Apply() { }
        public void Apply(bool updateMipmaps) { }
    }

    public class RenderTexture : Texture
    {
        public int depth;
        RenderTexture() { }
        public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; this.depth = depth; }
        public bool Create() { return true; }
        public void Release() { }
        public static RenderTexture active { get; set; }
    }

    public class Mesh : Object
    {
        public Vector3[] vertices = new Vector3[0];
        public int[] triangles = new int[0];
    }

    public class MeshFilter : Component
    {
        public Mesh mesh;
        public Mesh sharedMesh { get { return mesh; } set { mesh = value; } }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public bool castShadows, receiveShadows;
        public int sortingOrder;
        Material[] m_Materials = new Material[0];
        bool m_Instanced;
        public Material[] sharedMaterials { get { PlaceholderMaterial(); return (Material[])m_Materials.Clone(); } set { m_Materials = value != null ? (Material[])value.Clone() : new Material[0]; m_Instanced = false; } }
        // A renderer on a placeholder stands for the missing prefab's, which had a material.
        void PlaceholderMaterial() { if (m_Materials.Length == 0 && gameObject != null && gameObject.isPlaceholder) m_Materials = new[] { new Material((Shader)null) }; }
        public Material sharedMaterial
        {
            get { PlaceholderMaterial(); return m_Materials.Length > 0 ? m_Materials[0] : null; }
            set { if (m_Materials.Length == 0) m_Materials = new Material[1]; m_Materials[0] = value; m_Instanced = false; }
        }
        // The first read gives this renderer its own copies of the materials, as Unity does.
        public Material[] materials
        {
            get
            {
                if (!m_Instanced)
                {
                    for (int i = 0; i < m_Materials.Length; i++) if (m_Materials[i] != null) m_Materials[i] = new Material(m_Materials[i]);
                    m_Instanced = true;
                }
                return (Material[])m_Materials.Clone();
            }
            set { sharedMaterials = value; m_Instanced = true; }
        }
        public Material material
        {
            get { if (m_Materials.Length == 0) { m_Materials = new[] { new Material((Shader)null) }; m_Instanced = true; } return materials[0]; }
            set { sharedMaterial = value; m_Instanced = true; }
        }
        /// <summary>
        /// This is only enabled and active here, whereas Unity reports whether any camera sees the
        /// renderer.
        /// </summary>
        public bool isVisible { get { return enabled && gameObject.activeInHierarchy; } }
        /// <summary>
        /// These bounds are centred on the transform and sized by its scale, not by a mesh's world
        /// bounds as in Unity.
        /// </summary>
        public Bounds bounds { get { return new Bounds(transform.position, Collider.Abs(transform.lossyScale)); } }
    }

    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer { public Mesh sharedMesh; }

    public class GUIStyleState { public Color textColor = Color.black; public Texture2D background; }

    public class GUIStyle
    {
        public int fontSize;
        public TextAnchor alignment;
        public bool wordWrap, richText = true;
        public GUIStyleState normal = new GUIStyleState();
        public GUIStyle() { }
        public GUIStyle(GUIStyle other) { fontSize = other.fontSize; alignment = other.alignment; wordWrap = other.wordWrap; richText = other.richText; normal = new GUIStyleState { textColor = other.normal.textColor, background = other.normal.background }; }
        /// <summary>
        /// Any string gives a new default style here, whereas Unity looks the name up in the
        /// current GUI skin.
        /// </summary>
        public static implicit operator GUIStyle(string str) { return new GUIStyle(); }
    }

    public class GUISkin : Object
    {
        public GUIStyle label = new GUIStyle(), button = new GUIStyle(), box = new GUIStyle(), textField = new GUIStyle(), horizontalSlider = new GUIStyle();
    }

    // Immediate-mode GUI has no screen here: buttons are never clicked, sliders and fields keep their values.
    public static class GUI
    {
        public static GUISkin skin { get; set; } = new GUISkin();
        public static Color color { get; set; } = Color.white;
        public static Color backgroundColor { get; set; } = Color.white;
        public static Color contentColor { get; set; } = Color.white;
        public static int depth { get; set; }
        public static bool enabled { get; set; } = true;
        public static void Label(Rect position, string text) { }
        public static void Label(Rect position, string text, GUIStyle style) { }
        public static void Label(Rect position, Texture image) { }
        public static void Box(Rect position, string text) { }
        public static void DrawTexture(Rect position, Texture image) { }
        public static bool Button(Rect position, string text) { return false; }
        public static bool Button(Rect position, string text, GUIStyle style) { return false; }
        public static bool Button(Rect position, Texture image) { return false; }
        public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue) { return value; }
        public static float VerticalSlider(Rect position, float value, float topValue, float bottomValue) { return value; }
        public static string TextField(Rect position, string text) { return text; }
        public static string TextField(Rect position, string text, int maxLength) { return text; }
        public static string TextArea(Rect position, string text) { return text; }
        public static bool Toggle(Rect position, bool value, string text) { return value; }
        public static int Toolbar(Rect position, int selected, string[] texts) { return selected; }
    }

    /// <summary>
    /// Gizmos keeps only its color here; every draw call does nothing, whereas Unity draws these in
    /// the Scene view.
    /// </summary>
    public static class Gizmos
    {
        public static Color color { get; set; } = Color.white;
        public static void DrawLine(Vector3 from, Vector3 to) { }
        public static void DrawWireSphere(Vector3 center, float radius) { }
        public static void DrawSphere(Vector3 center, float radius) { }
        public static void DrawWireCube(Vector3 center, Vector3 size) { }
        public static void DrawCube(Vector3 center, Vector3 size) { }
        public static void DrawRay(Vector3 from, Vector3 direction) { }
        public static void DrawIcon(Vector3 center, string name) { }
        public static void DrawIcon(Vector3 center, string name, bool allowScaling) { }
    }
}
