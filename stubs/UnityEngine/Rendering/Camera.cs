// Stand-in for UnityEngine.Camera, LayerMask and RenderSettings (engine stand-in, not Unity): settings and projection maths, draws nothing.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum CameraClearFlags { Skybox = 1, Color = 2, SolidColor = 2, Depth = 3, Nothing = 4 }

    public class Camera : Behaviour
    {
        float aspectValue = -1f;

        public static Camera current { get; internal set; }

        public static Camera[] allCameras { get { return Object.FindObjectsOfType(typeof(Camera)).Cast<Camera>().Where(c => c.enabled).ToArray(); } }

        // The first enabled camera tagged MainCamera, else the first enabled camera.
        public static Camera main
        {
            get
            {
                Camera[] all = allCameras;
                // Falls back to the first enabled camera of any tag, unlike Unity, which gives
                // null when no enabled camera is tagged MainCamera.
                return all.FirstOrDefault(c => c.CompareTag("MainCamera")) ?? all.FirstOrDefault();
            }
        }

        public int cullingMask { get; set; } = -1;

        public CameraClearFlags clearFlags { get; set; } = CameraClearFlags.Skybox;

        public Color backgroundColor { get; set; } = new Color(0.19215687f, 0.3019608f, 0.4745098f, 0f);

        public float fieldOfView { get; set; } = 60f;

        public float nearClipPlane { get; set; } = 0.3f;

        public float farClipPlane { get; set; } = 1000f;

        public float depth { get; set; }

        public bool orthographic { get; set; }

        public float orthographicSize { get; set; } = 5f;

        public RenderTexture targetTexture { get; set; }

        public Rect rect { get; set; } = new Rect(0f, 0f, 1f, 1f);

        public Rect pixelRect
        {
            get
            {
                float w = targetTexture != null ? targetTexture.width : Screen.width;
                float h = targetTexture != null ? targetTexture.height : Screen.height;
                return new Rect(rect.x * w, rect.y * h, rect.width * w, rect.height * h);
            }
        }

        public int pixelWidth { get { return (int)pixelRect.width; } }

        public int pixelHeight { get { return (int)pixelRect.height; } }

        public float aspect
        {
            get { return aspectValue > 0f ? aspectValue : pixelHeight > 0 ? (float)pixelWidth / pixelHeight : 1f; }
            set { aspectValue = value; }
        }

        /// <summary>
        /// Empty in this stub, so no image is produced, unlike Unity, which renders the camera's
        /// view into its target on this call.
        /// </summary>
        public void Render() { }

        /// <summary>
        /// Returns true without rendering anything into the cubemap, while Unity renders the faces
        /// chosen by faceMask and returns false when rendering fails.
        /// </summary>
        public bool RenderToCubemap(RenderTexture cubemap, int faceMask) { return true; }

        public bool RenderToCubemap(RenderTexture cubemap) { return true; }

        // Half the view's height and width at distance z in front of the camera.
        Vector2 HalfExtent(float z)
        {
            float halfH = orthographic ? orthographicSize : Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad) * z;
            return new Vector2(halfH * aspect, halfH);
        }

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            Vector2 half = HalfExtent(local.z);
            if (half.x == 0f || half.y == 0f) return new Vector3(0.5f, 0.5f, local.z);
            return new Vector3(local.x / half.x * 0.5f + 0.5f, local.y / half.y * 0.5f + 0.5f, local.z);
        }

        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            Vector2 half = HalfExtent(position.z);
            var local = new Vector3((position.x - 0.5f) * 2f * half.x, (position.y - 0.5f) * 2f * half.y, position.z);
            return transform.position + transform.rotation * local;
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 v = WorldToViewportPoint(position);
            Rect r = pixelRect;
            return new Vector3(r.x + v.x * r.width, r.y + v.y * r.height, v.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position) { return ViewportToWorldPoint(ScreenToViewportPoint(position)); }

        public Vector3 ScreenToViewportPoint(Vector3 position)
        {
            Rect r = pixelRect;
            return new Vector3(r.width == 0f ? 0f : (position.x - r.x) / r.width, r.height == 0f ? 0f : (position.y - r.y) / r.height, position.z);
        }

        public Ray ViewportPointToRay(Vector3 position)
        {
            Vector3 near = ViewportToWorldPoint(new Vector3(position.x, position.y, nearClipPlane));
            Vector3 far = ViewportToWorldPoint(new Vector3(position.x, position.y, farClipPlane));
            return new Ray(near, far - near);
        }

        public Ray ScreenPointToRay(Vector3 position) { return ViewportPointToRay(ScreenToViewportPoint(position)); }
    }

    public struct LayerMask
    {
        int mask;

        // Unity's builtin layers; names the scripts ask for take user layers from 8 in order of first use.
        static readonly List<string> layers = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "" };

        public int value { get { return mask; } set { mask = value; } }

        public static implicit operator int(LayerMask mask) { return mask.mask; }

        public static implicit operator LayerMask(int intVal) { return new LayerMask { mask = intVal }; }

        public static int NameToLayer(string layerName)
        {
            if (string.IsNullOrEmpty(layerName)) return -1;
            int i = layers.IndexOf(layerName);
            if (i >= 0) return i;
            if (layers.Count >= 32) return -1;
            // An unknown name is registered here as a new layer and given its index, unlike Unity,
            // which gives -1 for a layer name not defined in the project; GetMask therefore sets
            // bits for such names too.
            layers.Add(layerName);
            return layers.Count - 1;
        }

        public static string LayerToName(int layer) { return layer >= 0 && layer < layers.Count ? layers[layer] : ""; }

        public static int GetMask(params string[] layerNames)
        {
            int m = 0;
            foreach (string n in layerNames)
            {
                int layer = NameToLayer(n);
                if (layer >= 0) m |= 1 << layer;
            }
            return m;
        }
    }

    public sealed class RenderSettings : Object
    {
        // The scene's skybox: a blank material, as the scenes are not shipped.
        public static Material skybox { get; set; } = new Material(Shader.Find("Skybox/Procedural")) { name = "Default-Skybox" };

        public static Color ambientLight { get; set; } = new Color(0.2f, 0.2f, 0.2f, 1f);

        public static bool fog { get; set; }

        public static Color fogColor { get; set; } = Color.gray;

        public static float fogDensity { get; set; } = 0.01f;
    }
}
