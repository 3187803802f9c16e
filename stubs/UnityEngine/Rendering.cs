// Stand-in for Unity's cameras and rendering. Nothing is drawn: the calls are recorded for the host.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        public float nearClipPlane = 0.3f;
        public float farClipPlane = 1000f;
        public float[] layerCullDistances = new float[32];
        public bool layerCullSpherical;
        /// <summary>An orthographic camera shows orthographicSize world units above and below its centre.</summary>
        public bool orthographic;
        public float orthographicSize = 5f;

        /// <summary>The first enabled camera tagged "MainCamera" on an active object.</summary>
        public static Camera main
        {
            get { return Host.Live().OfType<Camera>().FirstOrDefault(c => c.enabled && c.tag == "MainCamera"); }
        }

        internal float aspect { get { return (float)Screen.width / Screen.height; } }

        public Ray ScreenPointToRay(Vector3 p)
        {
            float nx = 2f * p.x / Screen.width - 1f, ny = 2f * p.y / Screen.height - 1f;
            Quaternion rot = transform.rotation;
            if (orthographic)
            {
                Vector3 offset = new Vector3(nx * orthographicSize * aspect, ny * orthographicSize, nearClipPlane);
                return new Ray(transform.position + rot * offset, transform.forward);
            }
            float t = (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
            Vector3 dir = rot * new Vector3(nx * t * aspect, ny * t, 1f);
            return new Ray(transform.position + dir * nearClipPlane, dir);
        }
    }

    public static class GeometryUtility
    {
        /// <summary>Left, right, bottom, top, near and far planes, with normals pointing inwards.</summary>
        public static Plane[] CalculateFrustumPlanes(Camera cam)
        {
            Quaternion r = cam.transform.rotation;
            Vector3 p = cam.transform.position;
            float v = cam.fieldOfView * 0.5f * Mathf.Deg2Rad;
            float h = (float)Math.Atan(Math.Tan(v) * cam.aspect);
            float cv = (float)Math.Cos(v), sv = (float)Math.Sin(v), ch = (float)Math.Cos(h), sh = (float)Math.Sin(h);
            return new[]
            {
                new Plane(r * new Vector3(ch, 0, sh), p),
                new Plane(r * new Vector3(-ch, 0, sh), p),
                new Plane(r * new Vector3(0, cv, sv), p),
                new Plane(r * new Vector3(0, -cv, sv), p),
                new Plane(cam.transform.forward, p + cam.transform.forward * cam.nearClipPlane),
                new Plane(-cam.transform.forward, p + cam.transform.forward * cam.farClipPlane),
            };
        }
    }

    public class Material : Object
    {
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
        public Material() { }
        public Material(Material source) { name = source.name; foreach (var c in source.colors) colors[c.Key] = c.Value; }
        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
        public void SetColor(string propertyName, Color value) { colors[propertyName] = value; }
        public Color GetColor(string propertyName) { Color c; return colors.TryGetValue(propertyName, out c) ? c : Color.white; }
        /// <summary>
        /// No pass is activated and the result is always true, unlike Unity, which sets up the
        /// shader pass for the drawing that follows.
        /// </summary>
        public bool SetPass(int pass) { return true; }
    }

    public class Renderer : Component
    {
        /// <summary>The materials as assigned; reading material or materials gives this renderer its own copies.</summary>
        public Material[] sharedMaterials = new Material[0];
        bool instanced;

        public Material[] materials
        {
            get
            {
                // The copies keep the source material's name, unlike Unity, which adds "
                // (Instance)" to the name of each copy.
                if (!instanced) { sharedMaterials = sharedMaterials.Select(m => new Material(m)).ToArray(); instanced = true; }
                return (Material[])sharedMaterials.Clone();
            }
            set { sharedMaterials = (Material[])value.Clone(); instanced = true; }
        }

        public Material material { get { return materials.FirstOrDefault(); } }
    }

    public class MeshRenderer : Renderer { }

    public class MeshFilter : Component
    {
        public Mesh mesh;
        // The stand-in makes no per-filter copy, so mesh and sharedMesh are the same asset.
        public Mesh sharedMesh { get { return mesh; } }
    }

    public class Mesh : Object
    {
        Vector3[] v = new Vector3[0], n = new Vector3[0];
        Vector2[] u = new Vector2[0];
        Vector4[] tan = new Vector4[0];
        int[] tris = new int[0];
        public Vector3[] vertices { get { return (Vector3[])v.Clone(); } set { v = (Vector3[])value.Clone(); } }
        public Vector3[] normals { get { return (Vector3[])n.Clone(); } set { n = (Vector3[])value.Clone(); } }
        public Vector2[] uv { get { return (Vector2[])u.Clone(); } set { u = (Vector2[])value.Clone(); } }
        public Vector4[] tangents { get { return (Vector4[])tan.Clone(); } set { tan = (Vector4[])value.Clone(); } }
        public int[] triangles { get { return (int[])tris.Clone(); } set { tris = (int[])value.Clone(); } }
    }

    public static class Graphics
    {
        public static void DrawMeshNow(Mesh mesh, Matrix4x4 matrix) { Host.drawnMeshes.Add(new KeyValuePair<Mesh, Matrix4x4>(mesh, matrix)); }
    }

    public class Texture2D : Object { }

    public static class Cursor
    {
        public static void SetCursor(Texture2D texture, Vector2 hotspot, CursorMode mode)
        {
            // The cursor mode argument is ignored, and only the texture and the hotspot are kept
            // for the host.
            Host.cursor = texture;
            Host.cursorHotspot = hotspot;
        }
    }

    public static class StaticBatchingUtility
    {
        /// <summary>A rendering optimisation; nothing is rendered here.</summary>
        public static void Combine(GameObject staticBatchRoot) { }
    }
}
