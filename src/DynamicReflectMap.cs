/*
 * Drives a reflection effect on this object's shared materials, reacting to notifications. A
 * ChangeReflector message lazily builds a hidden camera at this object's position, aimed at the
 * GameObject in the message and culling only the "ScreenLeft" layer, plus a render texture bound
 * to every material's _ReflectTex. LightOn and LightOff switch whether that camera renders into
 * the texture, toggle screenlight, set LightFlag and start a coroutine that fades _NowTime and
 * then picks a shader keyword. Observers are added in OnEnable and removed in OnDisable, and
 * OnDestroy destroys the texture and the camera object.
 */
using UnityEngine;
using System.Collections;

public class DynamicReflectMap : MonoBehaviour {	
    private RenderTexture rtex; 
    private Camera cam;       
    private Renderer render;  
    [HideInInspector]
    public bool LightFlag;
    public GameObject screenlight;   

    void Awake() {		
        render = GetComponent<Renderer>();
    }

    void OnEnable()
    {
        NotificationCenter.GetInstance().AddObsever((int)NotificationId.LightOn, LightOn);
        NotificationCenter.GetInstance().AddObsever((int)NotificationId.LightOff, LightOff);
        NotificationCenter.GetInstance().AddObsever((int)NotificationId.ChangeReflector, InitLightSource);
	}

    void OnDisable()
    {
        NotificationCenter.GetInstance().RemoveObsever((int)NotificationId.LightOn, LightOn);
        NotificationCenter.GetInstance().RemoveObsever((int)NotificationId.LightOff, LightOff);
        NotificationCenter.GetInstance().RemoveObsever((int)NotificationId.ChangeReflector, InitLightSource);
	}

	void OnApplicationPause(bool pause)
	{
        // Nothing happens until InitLightSource has made the camera. Pause applies the same camera
        // and screenlight changes as LightOn and resume the same as LightOff, but neither touches
        // LightFlag or the fade.
        if (cam == null) return;
		if(pause)
		{
            cam.enabled = false;
            cam.targetTexture = null;
            if (screenlight)
                screenlight.SetActive(false);
		}
		else	
		{
			cam.enabled = true;
            if (rtex)
                cam.targetTexture = rtex;
            if (screenlight)
                screenlight.SetActive(true);
		}
	}

    void InitLightSource(object msg)
    {
        // The message must be the GameObject the camera should face. Any other type makes this
        // cast throw.
        GameObject humanGo = (GameObject)msg;

        // 强制创建一个摄像机
        if (cam == null)
        {
            GameObject go = new GameObject("DynamicReflectMap_Camera", typeof(Camera));
            if (null != go)
            {
                go.hideFlags = HideFlags.HideAndDontSave;
                go.transform.position = this.transform.position;
                go.transform.rotation = Quaternion.LookRotation(humanGo.transform.position - transform.position); // 设置摄像机的旋转值
                cam = go.GetComponent<Camera>();
                cam.farClipPlane = 50f;
                cam.nearClipPlane = 0.0001f;
                cam.backgroundColor = Color.black;
                cam.clearFlags = CameraClearFlags.Depth;
                cam.cullingMask = 1 << LayerMask.NameToLayer("ScreenLeft");

                // The camera starts disabled with no target texture. Only LightOff or resuming
                // from pause starts rendering into rtex.
                cam.enabled = false;//开始时关闭摄像机
            }

            // 创建Tex
            if (rtex == null && render)
            {
                rtex = new RenderTexture(1, 1, 0);//创建渲染纹理
                rtex.hideFlags = HideFlags.HideAndDontSave;
                rtex.isPowerOfTwo = true;
                rtex.useMipMap = true;
                rtex.format = RenderTextureFormat.ARGB32;
                rtex.filterMode = FilterMode.Bilinear;
                rtex.wrapMode = TextureWrapMode.Repeat;
                for (int i = 0; i < render.sharedMaterials.Length; i++)
                {
                    render.sharedMaterials[i].SetTexture("_ReflectTex", rtex);//给材质设置新的贴图属性，实时生成
                }
                TurnOnTheKey(LightFlag==false? "typeone" : "typetwo");
            }
        }
    }

    public void SetReflect()
    {
        // Rebinds the existing texture and keyword to the current shared materials. It does
        // nothing before InitLightSource has run.
        if (render && rtex)
        {
            for (int i = 0; i < render.sharedMaterials.Length; i++)
            {
                render.sharedMaterials[i].SetTexture("_ReflectTex", rtex);//给材质设置新的贴图属性，实时生成
            }
            TurnOnTheKey(LightFlag == false ? "typeone" : "typetwo");
        }
    }


    void OnDestroy()
    {
        if (null != rtex)
        {
            GameObject.Destroy(rtex);
        }

        if (null != cam)
        {
            GameObject.Destroy(cam.gameObject);
        }
    }

    /// <summary>
    /// 灯光开
    /// </summary>
    /// <param name="msg"></param>
    void LightOn(object msg)
    {
        if( cam != null)
        {
            cam.enabled = false;
            cam.targetTexture = null;
            if (screenlight)
                screenlight.SetActive(false);
            LightFlag = true;
            new Task(ShaderLightAnimation(), false, true);   //颜色渐变动画
        }
    }

    /// <summary>
    /// 灯光关
    /// </summary>
    /// <param name="msg"></param>
    void LightOff(object msg)
    {
        if (cam != null)
        {
            cam.enabled = true;
            if (rtex)
                cam.targetTexture = rtex;
            if (screenlight)
                screenlight.SetActive(true);
            LightFlag = false;
            new Task(ShaderLightAnimation(), false, true);
        }
    }

    /// <summary>
    /// 开启shader开关
    /// </summary>
    /// <param name="name"></param>
    void TurnOnTheKey(string name)
    {
        // All four keywords are disabled before one is enabled, so exactly one of them stays on in
        // each material.
        for (int i = 0; i < render.sharedMaterials.Length; i++)
        {
            render.sharedMaterials[i].DisableKeyword("typezero");
            render.sharedMaterials[i].DisableKeyword("typeone");
            render.sharedMaterials[i].DisableKeyword("typetwo");
            render.sharedMaterials[i].DisableKeyword("typethree");
        }
        for (int i = 0; i < render.sharedMaterials.Length; i++)
            render.sharedMaterials[i].EnableKeyword(name);
    }

    /// <summary>
    /// 灯光开关的渐变动画
    /// </summary>
    /// <returns></returns>
    IEnumerator ShaderLightAnimation()
    {
        int _NowTimeHandle = Shader.PropertyToID("_NowTime");
        // This local shadows the field, but TurnOnTheKey still uses the field.
        Renderer render = GetComponent<Renderer>();
        if (render)
            TurnOnTheKey("typezero");
        float EllipseTime = 0f;
        while (EllipseTime <= 1f)
        {
            // With smoothDeltaTime near 0.02 the loop runs about 51 frames. The last value can
            // pass 1, so _Time can end slightly outside 0..1.
            EllipseTime += Time.smoothDeltaTime * 1f;
            // Light off ramps _NowTime from 0 up to 1, and light on ramps it from 1 down to 0.
            float _Time = LightFlag == false ? EllipseTime : 1 - EllipseTime;
            if (render)
            {
                for (int i = 0; i < render.sharedMaterials.Length; i++)
                {
                    render.sharedMaterials[i].SetFloat(_NowTimeHandle, _Time);//时间线性渐变参数
                }
            }
            yield return null;
        }
        // After the fade ends, "typezero" is replaced by the keyword for the current LightFlag.
        if (render)
            TurnOnTheKey(LightFlag == false ? "typeone" : "typetwo");

    }
}
