// Stand-in for the Unity engine's drawing classes: Camera, Renderer, MeshRenderer,
// SkinnedMeshRenderer, ParticleRenderer, ParticleSystem, Material, Shader, Texture, Texture2D,
// RenderTexture, Mesh, MeshFilter, CombineInstance, Font, GUIText. Nothing is drawn: they keep what the
// game sets and give it back.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        // The first enabled camera tagged "MainCamera", null while the ones there are are off. Every
        // scene has one, and scenes are not shipped: when there is none, a "Main Camera" object is
        // made, as a scene would hold it.
        public static Camera main
        {
            get
            {
                bool any = false;
                foreach (GameObject go in EngineLoop.AllObjects())
                    foreach (Component c in go.m_components)
                        if (c is Camera cam && go.tag == "MainCamera" && !c.m_destroyed)
                        {
                            if (cam.enabled && go.activeInHierarchy)
                                return cam;
                            any = true;
                        }
                if (any)
                    return null;
                // Unity's Camera.main gives null when no camera is tagged MainCamera. This stub
                // builds one instead, so the getter never returns null in that case.
                var made = new GameObject("Main Camera");
                made.tag = "MainCamera";
                return made.AddComponent<Camera>();
            }
        }

        public float fieldOfView { get; set; } = 60f;
        public float nearClipPlane { get; set; } = 0.3f;
        public float farClipPlane { get; set; } = 1000f;
        public float depth { get; set; }
        public Color backgroundColor { get; set; }
        public Rect rect { get; set; } = new Rect(0, 0, 1, 1);
        public RenderTexture targetTexture { get; set; }

        /// <summary>
        /// Both conversions always give Vector3.zero, ignoring the camera and the point, whereas
        /// Unity projects through the camera.
        /// </summary>
        public Vector3 WorldToScreenPoint(Vector3 position) { return Vector3.zero; }
        public Vector3 ScreenToWorldPoint(Vector3 position) { return Vector3.zero; }
        /// <summary>
        /// The position is ignored: the ray always starts at the camera and points along its
        /// forward axis. Unity casts it through that screen point.
        /// </summary>
        public Ray ScreenPointToRay(Vector3 position) { return new Ray(transform.position, transform.forward); }
    }

    public class Renderer : Component
    {
        Material[] m_materials = new Material[0];

        public bool enabled { get; set; } = true;
        /// <summary>
        /// Always false here. In Unity it is true while any camera sees the renderer.
        /// </summary>
        public bool isVisible { get { return false; } }
        public bool castShadows { get; set; } = true;
        public bool receiveShadows { get; set; } = true;
        public bool useLightProbes { get; set; }

        public Material material
        {
            // Unity's material getter hands out a per-renderer copy of the shared material. Here
            // material, materials and sharedMaterials all read and write the same array.
            get { return m_materials.Length > 0 ? m_materials[0] : null; }
            set { m_materials = new[] { value }; }
        }

        public Material[] materials { get { return m_materials; } set { m_materials = value ?? new Material[0]; } }
        public Material[] sharedMaterials { get { return materials; } set { materials = value; } }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SkinnedMeshRenderer : Renderer
    {
        public Mesh sharedMesh { get; set; }
        public bool updateWhenOffscreen { get; set; }
        public Transform[] bones { get; set; } = new Transform[0];
    }

    public class ParticleRenderer : Renderer
    {
    }

    public enum ParticleSystemSimulationSpace
    {
        Local = 0,
        World = 1,
    }

    public class ParticleSystem : Component
    {
        public ParticleSystemSimulationSpace simulationSpace { get; set; }
    }

    public class Material : Object
    {
        readonly Dictionary<string, object> m_properties = new Dictionary<string, object>();

        public Material(Shader shader) { this.shader = shader; }
        public Material(Material source)
        {
            shader = source.shader;
            m_properties = new Dictionary<string, object>(source.m_properties);
        }

        public Shader shader { get; set; }
        public int renderQueue { get; set; }
        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
        public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }

        public void SetTexture(string propertyName, Texture texture) { m_properties[propertyName] = texture; }
        Texture GetTexture(string propertyName) { return m_properties.TryGetValue(propertyName, out object v) ? v as Texture : null; }
        public void SetColor(string propertyName, Color color) { m_properties[propertyName] = color; }
        Color GetColor(string propertyName) { return m_properties.TryGetValue(propertyName, out object v) && v is Color c ? c : Color.white; }
        public void SetFloat(string propertyName, float value) { m_properties[propertyName] = value; }
        public void SetVector(string propertyName, Vector4 vector) { m_properties[propertyName] = vector; }
        public void SetFloat(int nameID, float value) { SetFloat(Shader.NameOf(nameID), value); }
        public void SetVector(int nameID, Vector4 vector) { SetVector(Shader.NameOf(nameID), vector); }
        public bool HasProperty(string propertyName) { return m_properties.ContainsKey(propertyName); }

        internal override Object CloneAsset() { return new Material(this) { name = name + "(Clone)" }; }
    }

    // Shader.Find gives a shader of that name for any name.
    public class Shader : Object
    {
        static readonly List<string> s_properties = new List<string>();

        public static Shader Find(string name) { return new Shader { name = name }; }

        public static int PropertyToID(string name)
        {
            int id = s_properties.IndexOf(name);
            if (id < 0)
            {
                s_properties.Add(name);
                id = s_properties.Count - 1;
            }
            return id;
        }

        internal static string NameOf(int id) { return s_properties[id]; }
    }

    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }

        /// <summary>
        /// Nothing is decoded and width and height stay as constructed. Unity resizes the texture
        /// to the image it loads.
        /// </summary>
        public bool LoadImage(byte[] data) { return data != null && data.Length > 0; }
    }

    public class RenderTexture : Texture
    {
        public RenderTexture(int width, int height, int depth)
        {
            this.width = width;
            this.height = height;
        }

        public bool Create() { return true; }
        public void Release() { }
    }

    public class Mesh : Object
    {
        public Vector3[] vertices { get; set; } = new Vector3[0];
        public Vector2[] uv { get; set; } = new Vector2[0];
        public int[] triangles { get; set; } = new int[0];
        public int subMeshCount { get; set; } = 1;
        public Bounds bounds { get; set; }

        public void Clear() { vertices = new Vector3[0]; uv = new Vector2[0]; triangles = new int[0]; }
        /// <summary>
        /// Does nothing, so the mesh keeps its own data. Unity fills it from the combined meshes.
        /// </summary>
        public void CombineMeshes(CombineInstance[] combine, bool mergeSubMeshes = true, bool useMatrices = true) { }
    }

    public class MeshFilter : Component
    {
        public Mesh mesh { get; set; }
        public Mesh sharedMesh { get { return mesh; } set { mesh = value; } }
    }

    public struct CombineInstance
    {
        public Mesh mesh { get; set; }
        public int subMeshIndex { get; set; }
    }

    public enum FontStyle
    {
        Normal = 0,
        Bold = 1,
        Italic = 2,
        BoldAndItalic = 3,
    }

    public struct CharacterInfo
    {
        public int index;
        public float width;
        public Rect uv;
        public Rect vert;
        public bool flipped;
    }

    // A font without glyphs: no character has info.
    public class Font : Object
    {
        public delegate void FontTextureRebuildCallback();

        public event FontTextureRebuildCallback textureRebuildCallback;
        // A font asset comes with its material.
        public Material material { get; set; } = new Material((Shader)null);

        public bool HasCharacter(char c) { return false; }
        public void RequestCharactersInTexture(string characters, int size = 0, FontStyle style = FontStyle.Normal) { }
        public bool GetCharacterInfo(char ch, out CharacterInfo info, int size = 0, FontStyle style = FontStyle.Normal)
        {
            info = default(CharacterInfo);
            return false;
        }
    }

    public class GUIText : Behaviour
    {
        public string text { get; set; }
    }
}
