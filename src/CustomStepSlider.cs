/*
 * Drives a step slider for device volume or screen brightness, with a level from 0 to 10 that maps
 * onto a device value through PluginInterface, scaled by max. Child CustomStep objects are sorted
 * by name, and every step below the level is shown as selected. Input from step clicks, left/right
 * slide events and, for volume, a global notification is turned into a level. That level then goes
 * through SetPropertPercent, which sets the device value and the text, and SetSliderPercent, which
 * sets the step states. For mute, the level is kept in PrePer, the device is set to zero and the
 * remembered steps are drawn as Transition. The mute button's sprite name serves as the mute flag,
 * and ListenVoiceState posts it as notification 76.
 */
using System;
using System.Collections.Generic;
using CustomEvent;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// 自定义step滑块
/// </summary>
public class CustomStepSlider : MonoBehaviour, ISlideHandler
{
    /// <summary>
    /// Chooses which device value is read and written; with TYPE_NONE, Init leaves max at 0 and
    /// SetVolumeAddReduce returns at once.
    /// </summary>
    public StepSliderType sliderType;

    List<CustomStep> steplist;

    Text title;//标题

    Text percentText;//NosoundBtn上飘动的字


    List<EventTrigger> ets;  //进度条上的手柄
    /// <summary>
    /// The level from 0 to 10 last applied; OnEnable, LateUpdate and SetVolumeAddReduce compare
    /// against it to skip repeated updates.
    /// </summary>
    int currentPer = 0;//当前百分比

    Image NosoundBtn;//静音按钮
    Sprite NorMalSound;//正常图片
    Sprite HoverSound;//静音状态图片（鼠标移动到上面所用图片）
    public Text NoSoundTip;
    /// <summary>
    /// -1 means mute has never been pressed, which sends ClickNoSound down its first branch; after
    /// that it holds the level to restore on unmute.
    /// </summary>
    private int PrePer = -1;//保存静音前声音值
    /// <summary>
    /// Full-scale device value, used as the divisor when reading and the multiplier when writing a
    /// level.
    /// </summary>
    private int max = 0;

    /// <summary>
    /// 进度条类型
    /// </summary>
    public enum StepSliderType
    {
        TYPE_VOLUMN,//音量
        TYPE_BRIGHTNESS,//亮度
        TYPE_NONE
    }


    /// <summary>
    /// A left slide lowers the level by one and a right slide raises it, both through the same path
    /// as the volume notification.
    /// </summary>
    public void OnSlide(AxisEventData eventData)
    {

        Debug.Log("eventData.moveDir = " + eventData.moveDir);
        if (eventData.moveDir == MoveDirection.Left)
        {

            SetVolumeAddReduce(0);
        }
        else if (eventData.moveDir == MoveDirection.Right)
        {

            SetVolumeAddReduce(1);
        }

    }


    void Awake()
    {


        ets = new List<EventTrigger>();
        title = transform.FindChild("Text-Title").GetComponent<Text>();
        percentText = transform.FindChild("Text-Percent").GetComponent<Text>();//NosoundBtn里面的百分比文本
        NosoundBtn = transform.FindChild("BtnNoSound").GetComponent<Image>();
        NorMalSound = NosoundBtn.sprite;
        HoverSound = NosoundBtn.GetComponent<NewButton>().spriteState.highlightedSprite;
        //得到所有的step，添加事件触发器等
        {
            CustomStep[] cs = transform.GetComponentsInChildren<CustomStep>(true);
            steplist = new List<CustomStep>(cs);
            // Sorting by name fixes the order, so step i stands for level i+1. Names must sort as
            // strings in visual order: "Step10" sorts before "Step2", so digits need equal width.
            steplist.Sort((x, y) =>
            {
                return x.name.CompareTo(y.name);
            });

            for (int i = 0; i < steplist.Count; ++i)
            {
                steplist[i].Init();
                steplist[i].onClick = OnClick;
                steplist[i].onPointEnter = OnPointerEnter;
                steplist[i].onPointerOut = OnPointerOut;
            }
        }

        // Comes after the child lookup because it writes title, and sets max before OnEnable reads
        // it.
        Init();

        // Only a volume slider follows the volume notice; its payload must be a boxed int 0 or 1,
        // because SetVolumeAddReduce casts it directly.
        if (sliderType == StepSliderType.TYPE_VOLUMN)
        {
            NotificationCenter.GetInstance().AddObsever(NotificationDefine.GLOBAL_NOTIFY_VOLUMN, SetVolumeAddReduce);
        }
    }

    void Init()
    {
        if (sliderType == StepSliderType.TYPE_VOLUMN)
        {
            title.text = "音     量";
            max = PluginInterface.getMaxVolume();
        }
        else if (sliderType == StepSliderType.TYPE_BRIGHTNESS)
        {
            title.text = "亮     度";
            max = 255;
        }
    }
    //将静音的状态传给其他代码
    void ListenVoiceState()
    {
        // The mute state is not stored separately; it is whether the button currently shows the
        // hover sprite.
        if (NosoundBtn.sprite.name == HoverSound.name)
        {
            NotificationCenter.GetInstance().PostNotification(76, true);
        }
        else
            NotificationCenter.GetInstance().PostNotification(76, false);
    }

    void OnEnable()
    {

        if (sliderType == StepSliderType.TYPE_VOLUMN)//音量
        {
            var cVolum = PluginInterface.getCurrentVolume();
            // Example: volume 7 of max 15 gives 0.467, which rounds to level 5 and shows "50%".
            var dPer = cVolum * 1.0f / max;
            var p = Mathf.RoundToInt(dPer * 10);//进度
            percentText.text = (p * 10) + "%";//文本
            // A changed level repaints the steps and clears the mute look; an unchanged one keeps
            // any mute display, which the next check redraws.
            if (p != currentPer)
            {
                currentPer = p;
                SetSliderPercent(p);
                NosoundBtn.sprite = NorMalSound;
                NoSoundTip.text = "静音";
            }
            if (NosoundBtn.sprite.name == HoverSound.name)
            {
                SetSliderBlack(PrePer, true);
            }
        }
        else if (sliderType == StepSliderType.TYPE_BRIGHTNESS)//亮度
        {
            float cBright = PluginInterface.getScreenBrightness();
            // Example: brightness 130 of 255 gives 0.51, so level 5; SetPropertPercent then writes
            // round(127.5) = 128, snapping the screen to the step value.
            cBright = (float) (cBright / max*1.0);
            var p = Mathf.RoundToInt(cBright * 10); //进度
            SetPropertPercent(p);
            SetSliderPercent(p);
        }
        ListenVoiceState();
    }

    /// <summary>
    /// 填充进度条
    /// </summary>
    /// <param name="index"></param>
    void SetSliderPercent(int index)
    {
        Debug.Log("index = " + index);
        index = index - 1;
        for (int i = 0; i < steplist.Count; ++i)
        {
            if (i <= index)
            {
                steplist[i].SetState(CustomStep.CustomStepState.Select);
            }
            else
            {
                steplist[i].SetState(CustomStep.CustomStepState.Normal);
            }
        }
    }
    /// <summary>
    /// 修改百分比文字和实际声音与亮度数值
    /// </summary>
    /// <param name="per"></param>
    void SetPropertPercent(int per)
    {
        percentText.text = (per * 10) + "%";
        if (sliderType == StepSliderType.TYPE_VOLUMN)
        {
            currentPer = per;
            PluginInterface.setVolumn(Mathf.RoundToInt(per / 10f * max), false);
        }
        else if (sliderType == StepSliderType.TYPE_BRIGHTNESS)
        {
            PluginInterface.setBrightness(Mathf.RoundToInt(per / 10f * max));
        }
        NosoundBtn.sprite = NorMalSound;
        NoSoundTip.text = "静音";
        ListenVoiceState();
    }
    /// <summary>
    /// 设置进度条特殊状态
    /// </summary>
    /// <param name="pPer">要静音的位置</param>
    /// <param name="isBlack">true为静音，false为取消静音</param>
    public void SetSliderBlack(int pPer, bool isBlack)
    {
        int temp = PrePer;
        for (int i = 0; i < steplist.Count; i++)
        {
            if (i < temp)
            {
                if (isBlack)
                {
                    steplist[i].SetState(CustomStep.CustomStepState.Transition);
                }
                else
                {
                    steplist[i].SetState(CustomStep.CustomStepState.Select);
                }

            }
            else
            {
                steplist[i].SetState(CustomStep.CustomStepState.Normal);
            }
        }
    }

    /// <summary>
    /// The first press always mutes; later presses unmute or mute depending on the sprite the
    /// button shows.
    /// </summary>
    public void ClickNoSound()
    {

        if (PrePer == -1)//之前为静音状态false
        {
            PrePer = currentPer;//保存当前进度值
            SetSliderBlack(PrePer, true);//进度条静音
            SetPropertPercent(0);//0为静音

            NosoundBtn.sprite = HoverSound;
            NoSoundTip.text = "取消静音";
            ListenVoiceState();
        }
        else
        {//之前为静音状态(静音则为电池色)
            if (NosoundBtn.sprite.name == HoverSound.name)
            {//静音状态（取消静音）
                SetSliderBlack(PrePer, false);
                SetPropertPercent(PrePer);
                NosoundBtn.sprite = NorMalSound;
                NoSoundTip.text = "静音";
            }
            else if (NosoundBtn.sprite.name == NorMalSound.name)
            {//正常声音调节（静音）
                // A level of 0 is not stored, so muting at zero and then unmuting brings back the
                // older nonzero level.
                if (currentPer != 0)
                {//当之前的值为静音时不将0保存进去
                    PrePer = currentPer;//当前进度值
                }
                SetSliderBlack(PrePer, true);//进度条静音
                SetPropertPercent(0);//0为静音

                NosoundBtn.sprite = HoverSound;
                NoSoundTip.text = "取消静音";
            }
            ListenVoiceState();
        }

    }

    /// <summary>
    /// 调节声音增减
    /// </summary>
    /// <param name="pflag">0减少   1增加</param>
    //声音的调节，根据手柄
    void SetVolumeAddReduce(object pflag)
    {
        int flag = (int)pflag;
        if (sliderType == StepSliderType.TYPE_NONE)
        {
            return;
        }
        // Reads the device rather than currentPer, so changes made outside the slider are counted;
        // raising from level 10 stays at 10 and, if that equals currentPer, changes nothing.
        float cVolum = sliderType == StepSliderType.TYPE_BRIGHTNESS ? PluginInterface.getScreenBrightness() : PluginInterface.getCurrentVolume();
        var dPer = cVolum * 1.0f / max;
        int per = Mathf.RoundToInt(dPer * 10);
        if (flag == 0)//减少
        {
            per--;
            if (per < 0)
            {
                per = 0;
            }
        }
        else if (flag == 1)//增加
        {
            per++;
            if (per > 10)
            {
                per = 10;
            }
        }
        Debug.Log("调节音量 per0 = " + per + " , currentPer1 = " + currentPer + " ,max = " + max);



        if (per != currentPer)
        {
            SetPropertPercent(per);
            SetSliderPercent(per);

        }
    }

    /// <summary>
    /// Polls the device volume every frame so that changes from outside the slider, such as
    /// hardware keys, are reflected in the steps and text.
    /// </summary>
    void LateUpdate()
    {
        if (sliderType == StepSliderType.TYPE_VOLUMN)//音量
        {
            var cVolum = PluginInterface.getCurrentVolume();
            var dPer = cVolum * 1.0f / max;
            var p = Mathf.RoundToInt(dPer * 10);//进度
            if (p != currentPer)
            {
                SetPropertPercent(p);
                SetSliderPercent(p);
            }
        }
    }

    /// <summary>
    /// Set when hovering previews a step, so that OnPointerOut knows whether there is a preview to
    /// undo.
    /// </summary>
    private bool isEnterChange = false;
    //点击
    void OnClick(CustomStep obj)
    {
        // Clicking step index i applies level i+1; for example, the first step gives 10%.
        int index = steplist.FindIndex(x => x == obj);
        //填充进度
        for (int i = 0; i < steplist.Count; ++i)
        {
            if (i <= index)
            {
                steplist[i].SetState(CustomStep.CustomStepState.Select);
                NosoundBtn.sprite = NorMalSound;
                isEnterChange = false;
            }
            else
            {
                steplist[i].SetState(CustomStep.CustomStepState.Normal);
            }
        }

        SetPropertPercent(index + 1);
    }

    //鼠标进入
    void OnPointerEnter(CustomStep obj)
    {
        // Previews only over an unselected step: earlier Normal steps become Transition and the
        // hovered step becomes Select, until the pointer leaves or a click happens.
        int index = steplist.FindIndex(x => x == obj);

        if (steplist[index].State == CustomStep.CustomStepState.Normal)
        {
           
            for (int i = 0; i < steplist.Count; ++i)
            {
                if (i < index)
                {
                    if (steplist[i].State == CustomStep.CustomStepState.Normal)
                        steplist[i].SetState(CustomStep.CustomStepState.Transition);
                  
                }
                else if (index == i)
                {
                    isEnterChange = true;//这个时候要改变
                    steplist[i].SetState(CustomStep.CustomStepState.Select);
                }
            }
        }
    }

    /// <summary>
    /// Undoes the hover preview: Transition steps up to the hovered one, and the hovered step
    /// itself, go back to Normal.
    /// </summary>
    void OnPointerOut(CustomStep obj)
    {
        int index = steplist.FindIndex(x => x == obj);

        if (!isEnterChange)
        {
            return;
        }
        for (int i = 0; i < steplist.Count; ++i)
        {
            if (i <= index)
            {
                if (steplist[i].State == CustomStep.CustomStepState.Transition)
                {
                  
                    steplist[i].SetState(CustomStep.CustomStepState.Normal);
                }
                else if (index == i && isEnterChange)
                {
                    steplist[i].SetState(CustomStep.CustomStepState.Normal);

                    isEnterChange = false;
                }

            }

        }
    }
}
