/*
 * Fades the child renderers in, then runs a blend animation on them, then puts all of them on one
 * new reflect-model material. That material is also appended to the DynamicReflectMap's renderer
 * before _action is invoked. _Type comes from the reflect map's LightFlag: 1 when it is false, 2
 * when it is true.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Events;
using RallaLia.UI;

public class ModelEffect : MonoBehaviour
{

    public UnityAction _action;
    Renderer[] renders;
    DynamicReflectMap reflect;


    /// <summary>
    /// Stays 1 when no DynamicReflectMap exists in the scene.
    /// </summary>
    int _Type = 1;   //防止shader编译错误

    void Awake()
    {
        renders = GetComponentsInChildren<Renderer>();
        // _Type is read only in AnimationLerp, and the fade always yields at least once first, so
        // the assignment below is in place by then.
        new Task(AnimationAlpha(), false, true);

        reflect = FindObjectOfType<DynamicReflectMap>();
        if (null != reflect)
        {
            _Type = reflect.LightFlag == false ? 1 : 2;
        }
    }

    //alpha 动画
    IEnumerator AnimationAlpha()
    {
        float _Time = Time.time;
        float EllipseTime = 0;
        while (EllipseTime < 1)
        {
            for (int i = 0; i < renders.Length; i++)
            {
                // Alpha rises with EllipseTime; accessing .material gives each renderer its own
                // material instance.
                renders[i].material.SetColor("_Color", new Color(1.0f, 1.0f, 1.0f, EllipseTime));
            }
            yield return null;
            // The factor 0.8 stretches the fade to about 1.25 s; 1.25 s elapsed gives 1.0 and ends
            // the loop.
            EllipseTime = (Time.time - _Time) * 0.8f;
        }
        new Task(AnimationLerp(), false, true);
    }

    //混合动画
    IEnumerator AnimationLerp()
    {
        for (int i = 0; i < renders.Length; i++)
        {
            renders[i].material.SetInt("_Type", _Type);
        }

        float _Time = Time.time;
        float EllipseTime = 0;
        while (EllipseTime < 1)
        {
            for (int i = 0; i < renders.Length; i++)
            {
                renders[i].material.SetFloat("_NowTime", EllipseTime);
            }
            yield return null;
            EllipseTime = (Time.time - _Time) * 0.8f;  //0.8是为了要保证最后一个参数为1
        }

        // The material swap happens only after the blend loop finishes, so _action also waits for
        // both animations.
        ChangeMaterial();

        //反射性质的动画是播放完才会回调
        if (null != _action)
        {
            _action.Invoke();
        }

    }

    //动画结束 准备第二层渲染
    void ChangeMaterial()
    {

        // One instance is shared by every child renderer and by the reflect map's renderer.
        Material m = new Material(Shader.Find("VROne/ReflectModel"));
        if (null != m)
        {
            m.SetInt("_Type", _Type);
            // The textures come from the first child renderer, and its _BlackTex becomes the new
            // _MainTex, so at least one renderer must exist.
            m.SetTexture("_WhiteTex", renders[0].material.GetTexture("_WhiteTex"));
            m.SetTexture("_MainTex", renders[0].material.GetTexture("_BlackTex"));
            m.SetColor("_Color", Color.white);
            m.SetInt("_Type", _Type);
        }
        for (int i = 0; i < renders.Length; i++)
        {
            renders[i].material = m;
        }
        if (null != reflect)
        {
            Renderer r = reflect.gameObject.GetComponent<Renderer>();
            int current_length = r.materials.Length;
            // Renderer.materials returns an array copy, so a new array one element longer is
            // filled and assigned back. For example, 2 existing materials become 3, with m at
            // index 2.
            Material[] all_materials = new Material[current_length + 1];
            if (all_materials != null)
            {
                System.Array.Copy(r.materials, all_materials, current_length);
                all_materials[current_length] = m;
                r.materials = all_materials;
                all_materials = null;
            }
            // SetReflect is called only after the new material has been attached.
            reflect.SetReflect();
        }

    }
}
