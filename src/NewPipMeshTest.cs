/*
 * Scene test that puts a picture-in-picture video onto a material slot of a mesh renderer. Start
 * builds the player instance, then a coroutine calls Preload and Loaded one frame apart. OnPreload
 * therefore attaches the video to the mesh before OnLoaded starts the stream.
 */
using UnityEngine;
using System.Collections;
using VideoPlayer;
using System.Collections.Generic;
using SoccerVR;

public class NewPipMeshTest : BaseScene<NewPipMeshTest> {

    public override IEnumerator Wait()
    {
        yield break;
    }

    protected override void OnLoaded()
    {
        _instance.VideopPlayer.Load("http://media.example/live/stream.m3u8");
        _instance.VideopPlayer.Events.AddListener("EVENT_FIRSTFRAME", (v) => {
            // The virtual screen becomes visible only once the first frame has arrived.
            _instance.VitrualScreen.gameObject.SetActive(true);
        });
    }

    public Renderer DropDownScreen;

    VideoInterface _instance;
    protected override void OnPreload()
    {

        // Uses the renderer's second material slot, so DropDownScreen needs at least two
        // materials.
        var mat = DropDownScreen.materials[1];
        Builder.AttachPipToMesh(_instance,DropDownScreen,mat);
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
        // Run as a coroutine so Preload and Loaded happen in later frames, after _instance is
        // assigned.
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
