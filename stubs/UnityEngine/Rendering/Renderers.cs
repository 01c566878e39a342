// Stand-in for UnityEngine.Renderer and MeshRenderer (engine stand-in, not Unity): materials and settings as data, draws nothing.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Renderer : Component
    {
        // A renderer starts with one blank material, as a placeholder of the scene's own.
        Material[] mats = { new Material { name = "Default-Material" } };
        [NonSerialized] List<Material> instances = new List<Material>();
        bool enabledValue = true;

        public bool enabled { get { return enabledValue; } set { enabledValue = value; } }

        public bool isVisible { get { return enabledValue && gameObject != null && gameObject.activeInHierarchy; } }

        public Material sharedMaterial
        {
            get { return mats.Length > 0 ? mats[0] : null; }
            set
            {
                if (mats.Length == 0) mats = new Material[1];
                mats[0] = value;
            }
        }

        public Material[] sharedMaterials { get { return (Material[])mats.Clone(); } set { mats = (Material[])(value ?? new Material[0]).Clone(); } }

        // The renderer's own copy of its first material, made on first use as the engine does.
        public Material material
        {
            get
            {
                if (mats.Length == 0 || mats[0] == null) return null;
                mats[0] = Own(mats[0]);
                return mats[0];
            }
            set { sharedMaterial = value; }
        }

        public Material[] materials
        {
            get
            {
                for (int i = 0; i < mats.Length; i++)
                    if (mats[i] != null) mats[i] = Own(mats[i]);
                return (Material[])mats.Clone();
            }
            set { sharedMaterials = value; }
        }

        Material Own(Material m)
        {
            if (instances.Contains(m)) return m;
            var copy = new Material(m) { name = m.name + " (Instance)" };
            copy.shader = m.shader;
            instances.Add(copy);
            return copy;
        }

        public int sortingOrder { get; set; }

        public string sortingLayerName { get; set; } = "Default";

        public bool receiveShadows { get; set; } = true;

        public bool useLightProbes { get; set; } = true;

        // World bounds of the mesh, as an axis-aligned box scaled by the object's lossy scale.
        public Bounds bounds
        {
            get
            {
                MeshFilter f = gameObject.GetComponentNoCreate(typeof(MeshFilter)) as MeshFilter;
                Bounds local = f != null && f.sharedMesh != null ? f.sharedMesh.bounds : new Bounds();
                Vector3 size = Vector3.Scale(local.size, transform.lossyScale);
                size = new Vector3(Mathf.Abs(size.x), Mathf.Abs(size.y), Mathf.Abs(size.z));
                return new Bounds(transform.TransformPoint(local.center), size);
            }
        }
    }

    public class MeshRenderer : Renderer
    {
    }
}
