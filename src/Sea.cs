/*
 * Sets up a reflection feed and a clock for this object's material. Awake adds a child camera
 * facing the object's way with a 160-degree view and renders it into a 4 by 4 RenderTexture bound
 * as _ReflectTex. Update then writes the seconds since Awake into the _time property.
 */
using UnityEngine;

public class Sea : MonoBehaviour {

    private int _time;
    private Renderer render;
    private Camera ReflectCamera;
    private RenderTexture _texture;
    private float startTime;

	private void Awake()
    {
        startTime = Time.time;
        render = GetComponent<Renderer>();
        _time = Shader.PropertyToID("_time");

        var cameraObject = new GameObject("ReflectCamera", typeof (Camera));
        if (null != cameraObject)
        {
            _texture = new RenderTexture(4,4,16);
            _texture.useMipMap = true;
            _texture.filterMode = FilterMode.Bilinear;
            cameraObject.transform.parent = transform;
            cameraObject.transform.localPosition = Vector3.zero;
            cameraObject.transform.rotation = transform.rotation;
            ReflectCamera = cameraObject.GetComponent<Camera>();
            ReflectCamera.fieldOfView = 160;

            ReflectCamera.targetTexture = _texture;
            var reflectTextureProperty = Shader.PropertyToID("_ReflectTex");
            render.sharedMaterial.SetTexture(reflectTextureProperty, _texture);
            RenderSettings.skybox.color = new Color(0, 0, 0, 0);
        }
    }

    void Update()
    {
        // Reading material clones the shared material on first use, and the clone keeps the
        // _ReflectTex binding set in Awake.
        render.material.SetFloat(_time, Time.time - startTime);
    }
}
