/*
 * Keeps a live cubemap of the scene around this object and feeds it to the object's shaders. Start
 * creates a hidden, disabled camera at the object's position and a 1x1 cubemap render texture. It
 * binds the texture and the "eyePosition" object's position to every shared material of this
 * renderer. LateUpdate then re-renders the cubemap each frame. LIGHTON and LIGHTOFF notifications
 * start a coroutine that animates _NowTime and swaps shader keywords. OnDestroy unregisters both
 * observers and destroys the texture and the helper camera object.
 */
using UnityEngine;
using System.Collections;
using RallaLia.UI;

public class DynamicCubeMap : MonoBehaviour
{

    RenderTexture rtex;
    Camera cam;
    GameObject eyePosition;
    Renderer render;

    void Start()
    {
        eyePosition = GameObject.Find("eyePosition");
        // rtex and render are only assigned inside this branch, so LateUpdate and TurnOnTheKey
        // rely on it having run.
        if (!cam)
        {
            GameObject go = new GameObject("DynamicCubeMap_Camera",
                typeof(Camera)
            );
            if (null != go)
            {
                // The helper object is hidden and not saved with the scene, so OnDestroy has to
                // destroy it explicitly.
                go.hideFlags = HideFlags.HideAndDontSave;
                go.transform.position = transform.position;
                go.transform.rotation = Quaternion.identity;
                cam = go.GetComponent<Camera>();
                cam.farClipPlane = 50; //远剪裁面 
                cam.nearClipPlane = 0.0001f;
                cam.backgroundColor = Color.black;
                cam.clearFlags = CameraClearFlags.Depth;
                // While disabled the camera never renders by itself; the only rendering it does is
                // the RenderToCubemap call in LateUpdate.
                cam.enabled = false;
                // Only objects on the "CubeMap" layer are drawn into the reflection; for example,
                // layer 8 gives the mask 256.
                cam.cullingMask = 1 << LayerMask.NameToLayer("CubeMap");
            }
            if (!rtex)
            {
                rtex = new RenderTexture(1, 1, 0);
                rtex.hideFlags = HideFlags.HideAndDontSave;
                rtex.isCubemap = true;
                rtex.isPowerOfTwo = true;
                rtex.useMipMap = false;
                rtex.filterMode = FilterMode.Bilinear;
                rtex.wrapMode = TextureWrapMode.Clamp;
                render = GetComponent<Renderer>();
                int tex_handle = Shader.PropertyToID("_ReflectTex");
                int vector_handle = Shader.PropertyToID("_eyeVector");
                // These are shared materials, so the texture and vector also reach every other
                // renderer using the same materials.
                for (int i = 0; i < render.sharedMaterials.Length; i++)
                {
                    render.sharedMaterials[i].SetTexture(tex_handle, rtex);
                    render.sharedMaterials[i].SetVector(vector_handle, eyePosition.transform.position);
                }
                // The object starts in the keyword state that a finished LightOn animation also
                // leaves.
                TurnOnTheKey("typetwo");
            }
        }
        NotificationCenter.GetInstance().AddObsever(ReflectEvent.LIGHTON, LightOn);
        NotificationCenter.GetInstance().AddObsever(ReflectEvent.LIGHTOFF, LightOff);
    }

    /// <summary>
    /// All four variant keywords are disabled first, so afterwards only the requested one of them
    /// is enabled.
    /// </summary>
    void TurnOnTheKey(string name)
    {
        for (int i = 0; i < render.sharedMaterials.Length; i++)
        {
            render.sharedMaterials[i].DisableKeyword("typezero");
            render.sharedMaterials[i].DisableKeyword("typeone");
            render.sharedMaterials[i].DisableKeyword("typetwo");
            render.sharedMaterials[i].DisableKeyword("typethree");
        }

        for (int i = 0; i < render.sharedMaterials.Length; i++)
        {
            render.sharedMaterials[i].EnableKeyword(name);
        }
    }

    void LateUpdate()
    {
        // Mask 63 is binary 111111, which selects all six cube faces.
        cam.RenderToCubemap(rtex, 63); //2^6-1     
    }

    void OnDestroy()
    {
        // Unregistering stops the notification center from calling back into this destroyed
        // component.
        NotificationCenter.GetInstance().RemoveObsever(ReflectEvent.LIGHTON, LightOn);
        NotificationCenter.GetInstance().RemoveObsever(ReflectEvent.LIGHTOFF, LightOff);

        if (null != rtex)
        {
            Destroy(rtex);
        }
        if (null != cam)
        {
            Destroy(cam.gameObject);
        }
    }

    void LightOn(object msg)
    {
        new Task(ShaderLightAnimation(true), false, true);
    }
    void LightOff(object msg)
    {
        new Task(ShaderLightAnimation(false), false, true);
    }

    /// <summary>
    /// While the animation runs the materials use "typezero". _NowTime goes from 0 up to 1 for
    /// LightOff and from 1 down to 0 for LightOn. The end keyword is then "typeone" (off) or
    /// "typetwo" (on). At a 0.016 s smoothed frame time this takes about 63 frames.
    /// </summary>
    IEnumerator ShaderLightAnimation(bool flag)
    {
        int _NowTimeHandle = Shader.PropertyToID("_NowTime");
        Renderer render = GetComponent<Renderer>();

        TurnOnTheKey("typezero");
        float EllipseTime = 0;
        // The loop ends only once EllipseTime passes 1, so the last value written can be slightly
        // above 1, or below 0 when lighting on.
        while (EllipseTime <= 1)
        {
            EllipseTime += Time.smoothDeltaTime;
            float _Time = flag == false ? EllipseTime : 1 - EllipseTime;
            for (int i = 0; i < render.sharedMaterials.Length; i++)
            {
                render.sharedMaterials[i].SetFloat(_NowTimeHandle, _Time);
            }
            yield return null;
        }

        TurnOnTheKey(flag == false ? "typeone" : "typetwo");

    }
}
