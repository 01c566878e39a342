/*
 * Scene test that shows a picture-in-picture video in a UGUI window. Start builds the player, and
 * a coroutine runs Preload and then Loaded one frame apart. OnPreload creates the window and hands
 * the virtual screen's transform to DropDownScreen, then OnLoaded starts the stream and reveals
 * the screen on the first frame.
 */
using SoccerVR;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using VideoPlayer;
public class NewPipWindowsTest : BaseScene<NewPipWindowsTest>
{

    public override IEnumerator Wait()
    {
        yield break;
    }

    protected override void OnLoaded()
    {
        _instance.VideopPlayer.Load("http://media.example/live/stream.m3u8");
        _instance.VideopPlayer.Events.AddListener("EVENT_FIRSTFRAME", (v) => {
            _instance.VitrualScreen.gameObject.SetActive(true);
        });
    }

    public DropDownWindowControl DropDownScreen;

    VideoInterface _instance;
    protected override void OnPreload()
    {

        // Must run before the next line, which passes _instance.VitrualScreen's transform into the
        // dropdown window.
        Builder.AddUGUIPIPWindow(_instance);
           
        DropDownScreen.OnAddPipWindow(_instance.VitrualScreen.transform, true);
    }

    protected override void OnSceneReturn()
    {
    }

    protected override void OnUnload()
    {
        
    }
    	// Use this for initialization
	void Start () {
        VRApplication.CreateSingleton();
        _instance = Builder.BuildInstance(PlayerType.AvPro, RendererType.Sphere180, ColorFetcherType.Liner);
        // Preload and Loaded are deferred to later frames so they see the _instance built on the
        // line above.
        StartCoroutine(CallDelay());
    }

    private IEnumerator CallDelay() {
        yield return 1;
        Preload();
        yield return 1;
        Loaded();
    }
	// Update is called once per frame
	void Update () {
	
	}
}
