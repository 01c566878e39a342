/*
 * Assembles and tears down a video playback unit: one root GameObject holds the player, child
 * objects hold the projection renderer and the time-code reader, and all three are wrapped in a
 * VideoInterface. A first-frame listener then hands the player's texture to the renderer, the time
 * codec and any picture-in-picture screen. Other helpers swap the renderer or time codec at
 * runtime, releasing the old one first, and attach or remove a picture-in-picture view.
 */
using UnityEngine;
using System;

namespace VideoPlayer
{
    public class Builder
    {
        /// <summary>
        /// Creates a GameObject named VideoPlayer when none is given, and always attaches a
        /// VideoPlayerLauncherPlayer to it.
        /// </summary>
        public static IVideoPlayer BuildPlayer(GameObject o = null)
        {
            if (null == o)
            {
                o = new GameObject("VideoPlayer");
            }
            IVideoPlayer ret = null;
            ret = o.AddComponent<VideoPlayerLauncherPlayer>();

            return ret;
        }
        /// <summary>
        /// Puts the renderer on a new child of obj with unit local scale, so it follows obj's
        /// placement; the RendererType picks the component class, and an unlisted type throws
        /// NotImplementedException.
        /// </summary>
        protected static IVideoRenderer BuildRenderer(RendererType rendererType, GameObject obj)
        {
            IVideoRenderer ret = null;

            GameObject r = new GameObject("VideoRenender");
            r.transform.parent = obj.transform;
            r.transform.localScale = Vector3.one;

            switch (rendererType)
            {
                case RendererType.Sphere360:
                    ret = r.AddComponent<VideoRendererSphere360>();
                    break;
                case RendererType.Sphere180:
                    ret = r.AddComponent<VideoRendererSphere180>();
                    break;
                case RendererType.Plane:
                    ret = r.AddComponent<VideoRendererVirtualScreen>();
                    break;
                case RendererType.Octahedron180:
                    ret = r.AddComponent<VideoRendererSemiShereOtc>();
                    break;
                default:
                    throw new System.NotImplementedException();
            }

            return ret;
        }
        /// <summary>
        /// Always adds a FootballTimeCodec on a new child; the switch only records which fetcher
        /// layout it uses. This has to happen right after AddComponent, because
        /// FootballTimeCodec.Start reads ColorFecther to choose GridFetcher or LinerTimeCodecFetch.
        /// </summary>
        protected static ITimeCodec BuildTimeCodec(ColorFetcherType timeCodecType, GameObject obj)
        {
            ITimeCodec ret = null;
            GameObject t = new GameObject("TimeCode");
            t.transform.SetParent(obj.transform);
            ret = t.AddComponent<FootballTimeCodec>();
            switch (timeCodecType)
            {
                case ColorFetcherType.Grid:
                    ret.ColorFecther = ColorFetcherType.Grid;
                    break;
                case ColorFetcherType.Liner:
                    ret.ColorFecther = ColorFetcherType.Liner;
                    break;
                default:
                    throw new System.NotImplementedException();

            }
            return ret;
        }
        /// <summary>
        /// The playerType argument is not read; the player sits on the root object itself, while
        /// renderer and time codec sit on its children.
        /// </summary>
        public static VideoInterface BuildInstance(PlayerType playerType, RendererType rendererType, ColorFetcherType timeCodecType)
        {
            GameObject obj = new GameObject("VideoPlayer");

            IVideoPlayer videoPlayer = BuildPlayer(obj);
            IVideoRenderer videoRenderer = BuildRenderer(rendererType, obj);
            ITimeCodec videoTimeCodec = BuildTimeCodec(timeCodecType, obj);

            VideoInterface instance = new VideoInterface(obj, videoPlayer, videoRenderer, videoTimeCodec);

            // Reads the instance fields at call time rather than the locals, so a renderer or time
            // codec swapped in later by ChangeRendererType or ChangeTimecodeType still gets the
            // texture when the event fires.
            Action<IVideoPlayer> ResolutionChangeHandler = delegate (IVideoPlayer player)
            {
                instance.VideoRenderer.SetSource(instance.VideopPlayer.GetTexture());
                instance.VideoTimeCodec.SetSource(instance.VideopPlayer.GetTexture());

                if (null != instance.VitrualScreen)
                {
                    instance.VitrualScreen.SetSource(instance.VideopPlayer.GetTexture());
                }
            };

            // Init runs before the listener is added; the texture is handed out when the player
            // raises EVENT_FIRSTFRAME, not here.
            videoPlayer.Init();
            videoPlayer.Events.AddListener("EVENT_FIRSTFRAME", ResolutionChangeHandler);

            return instance;
        }
        /// <summary>
        /// The Unity bool checks also skip components that were already destroyed; each piece is
        /// released before its field is cleared, and the player is stopped last.
        /// </summary>
        public static void DestroyInstance(VideoInterface instance)
        {
            if (instance.VideoRenderer)
            {
                instance.VideoRenderer.ReleaseSource();
            }
            instance.VideoRenderer = null;
            if (instance.VideoTimeCodec)
            {
                instance.VideoTimeCodec.ReleaseSource();
            }
            instance.VideoTimeCodec = null;
            if (instance.VitrualScreen)
            {
                instance.VitrualScreen.ReleaseSource();
            }
            instance.VitrualScreen = null;
            if (instance.VideopPlayer != null)
            {
                instance.VideopPlayer.Stop();
            }
            instance.VideopPlayer = null;

            instance = null;
        }

        /// <summary>
        /// Looks up the current scene's UI root before checking its arguments, and does nothing if
        /// either it or the instance is null.
        /// </summary>
        public static void AddUGUIPIPWindow(VideoInterface instance)
        {

            SoccerVR.UIManager ugui = SoccerVR.SceneManager.CurScene.UIRoot;
            if (instance == null || ugui == null)
            {
                return;
            }

            // Releases any existing picture-in-picture screen first, so repeated calls do not
            // stack views.
            RemoveUGUIPIPWindow(instance);
            GameObject screen2D = new GameObject("PipWindow");
            screen2D.transform.SetParent(ugui.transform);
            VirtualScreenView view = screen2D.AddComponent<VirtualScreenView>();
            instance.VitrualScreen = view;
            // The new view starts inactive; it still receives the texture through VitrualScreen in
            // the first-frame handler.
            view.gameObject.SetActive(false);
        }

        /// <summary>
        /// Turns an existing mesh into the picture-in-picture target by adding a
        /// VideoRendererVirtualScreen to its object.
        /// </summary>
        public static void AttachPipToMesh(VideoInterface instance, Renderer rend, Material mat)
        {
            VideoRendererVirtualScreen virtualScreen = rend.gameObject.AddComponent<VideoRendererVirtualScreen>();
            virtualScreen.TargetRender = rend;
            if (mat != null)
            {
                virtualScreen.TargetMaterial = mat;
            }
            else
            {
                // Reading Renderer.material gives that renderer its own material instance, so the
                // video texture does not spread to other objects sharing the original material.
                virtualScreen.TargetMaterial = rend.material;
            }
            instance.VitrualScreen = virtualScreen;
        }

        /// <summary>
        /// A null instance or a missing screen is a no-op; otherwise the screen releases its source
        /// and the reference is dropped.
        /// </summary>
        public static void RemoveUGUIPIPWindow(VideoInterface instance)
        {
            if (instance != null && null != instance.VitrualScreen)
            {
                instance.VitrualScreen.ReleaseSource();
                instance.VitrualScreen = null;
            }
        }

        public static void ChangeRendererType(VideoInterface instance, RendererType rendererType)
        {
            if (instance == null)
            {
                return;
            }
            IVideoRenderer videoRenderer = instance.VideoRenderer;
            if (videoRenderer != null)
            {
                videoRenderer.ReleaseSource();
            }
            // The new renderer is built under the instance's root and is given no texture here.
            videoRenderer = BuildRenderer(rendererType, instance.gameObject);
            instance.VideoRenderer = videoRenderer;
        }

        public static void ChangeTimecodeType(VideoInterface instance, ColorFetcherType timeCodecType)
        {
            if (instance == null)
            {
                return;
            }
            ITimeCodec videoTimecode = instance.VideoTimeCodec;
            if (videoTimecode != null)
            {
                videoTimecode.ReleaseSource();
            }
            // As with the renderer, the old time codec is released before a new one is built;
            // FootballTimeCodec.ReleaseSource destroys its whole TimeCode object.
            videoTimecode = BuildTimeCodec(timeCodecType, instance.gameObject);
            instance.VideoTimeCodec = videoTimecode;
        }
    }
}
