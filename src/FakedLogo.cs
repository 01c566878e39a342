/*
 * Shows a downloaded picture on a RawImage and moves it along local z by a distance factor. Two
 * seconds after Start it picks the live or video info service from the current source mode and
 * begins a poll that reschedules itself through TimeManager. Replies come back as HTTP_UPDATE_*
 * notifications to OnSuccessed, which downloads the picture at the given URL. If the current video
 * has interaction data with a center picture, that picture and its radius are also loaded once.
 * OnDestroy stops both polls and removes the observers.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

    public class FakedLogo : MonoBehaviour
    {
        RawImage logo;
        Vector3 pos;
        float baseZ;
        string picURL;
        float zDist;
        Texture2D loadedTexture;

        void Start()
        {
            pos = new Vector3(transform.localPosition.x, transform.localPosition.y, transform.localPosition.z);
            // SetLogo multiplies this starting z by zDist, so zDist 2 with a base z of 3 places
            // the logo at 6.
            baseZ = pos.z;
            logo = GetComponent<RawImage>();            
            NotificationCenter.GetInstance().AddObsever(NotificationDefine.HTTP_UPDATE_VIDEO_INFO, OnSuccessed);
            NotificationCenter.GetInstance().AddObsever(NotificationDefine.HTTP_UPDATE_LIVE_INFO, OnSuccessed);
            StartCoroutine(StartQuery());
        }
        IEnumerator StartQuery()
        {
            yield return new WaitForSeconds(2.0f);
            if (MovieMgr.getSingleton().CurrentPlaySetting.CurrentSourceMode == SourceMode.SM_LIVE)
            {
                StartGetLiveImage();
            }
            else
            {
                StartGetPanoImage();
            }

            if (MovieMgr.getSingleton().CurrentUserData.CurrentVideoDetail.IsInteractShow&&guiRootManager.Instance.mCinemaInteraData!=null&&
                !string.IsNullOrEmpty(guiRootManager.Instance.mCinemaInteraData.data.centerPic)
                && guiRootManager.Instance.mCinemaInteraData.data.centerPic != null)
            {
                // Parsed with the invariant culture so that "1.5" reads the same in every locale;
                // a non-numeric radius throws and ends the coroutine before the load starts.
                zDist = float.Parse(guiRootManager.Instance.mCinemaInteraData.data.radius, System.Globalization.CultureInfo.InvariantCulture);
                StartCoroutine(LoadTexture(guiRootManager.Instance.mCinemaInteraData.data.centerPic));
            }


        }

        void SetLogo(Texture2D texture, float zDist)
        {

            logo.texture = texture;
            pos.z = zDist * baseZ;
            transform.localPosition = pos;
        }


        void OnDestroy()
        {
            TimeManager.Instance.DetachOneFun(StartGetPanoImage);
            TimeManager.Instance.DetachOneFun(StartGetLiveImage);
            NotificationCenter.GetInstance().RemoveObsever(NotificationDefine.HTTP_UPDATE_VIDEO_INFO, OnSuccessed);
            NotificationCenter.GetInstance().RemoveObsever(NotificationDefine.HTTP_UPDATE_LIVE_INFO, OnSuccessed);
        }

        /// <summary>
        /// The payload must be an object[] holding the URL at index 0 and the distance string at
        /// index 1. An empty URL is ignored, and an empty distance keeps the previous zDist.
        /// </summary>
        void OnSuccessed(object x)
        {
            object[] y = (object[])x;
            picURL = (string)y[0];
            if(string.IsNullOrEmpty(picURL))
            {
                return;
            }
            if (!string.IsNullOrEmpty((string)y[1]))
            {
                zDist=Convert.ToSingle(y[1], System.Globalization.CultureInfo.InvariantCulture);
            }
            Debug.Log("facked logo OnSuccessed url+"+picURL);
            StartCoroutine(LoadTexture(picURL));           
        }

        /// <summary>
        /// 协同加载http资源【图片】
        /// </summary>
        /// <param name="url"></param>
        /// <returns></returns>
        protected IEnumerator LoadTexture(string url)
        {


            WWW result = new WWW(url);
            yield return result;
            Debug.Log("facked logo LoadTexture result+" + result.error);
            // Only a reply with no error and at least one byte downloaded is used; otherwise the
            // logo stays as it was.
            if (string.IsNullOrEmpty(result.error) && result.bytesDownloaded > 0)
            {
                if (result.isDone && result.bytes != null)
                {
                    // The 256 size is temporary, since LoadImage resizes the texture to the
                    // decoded image.
                    var tx = new Texture2D(256, 256, TextureFormat.ARGB32, false);
                    tx.LoadImage(result.bytes);                   
                    // The picture of the load before is no longer shown, so it is freed.
                    if (loadedTexture != null) Destroy(loadedTexture);
                    loadedTexture = tx;
                    SetLogo(tx, zDist);
                }
            }
            else
                Debug.Log("fakedlogo LoadTexture image is null!");
        }



        /// <summary>
        /// Shows a texture passed as the notification payload, then unsubscribes from the notice
        /// keyed by picURL's hash, so it handles at most one delivery.
        /// </summary>
        void OnRecievedPic(object x)
        {
            Texture2D texture = (Texture2D)x;
            SetLogo(texture, zDist);
            NotificationCenter.GetInstance().RemoveObsever(picURL.GetHashCode(), OnRecievedPic);
        }
        /// <summary>
        /// 全景图片
        /// </summary>
        void StartGetPanoImage()
        {
            // Reschedules itself each call, so polling repeats at that interval until OnDestroy.
            HttpLoopVideoInfo.GetInstance().m_stSendData.code = MovieMgr.Instance.CurrentUserData.CurrentVideoDetail.Id;
            HttpLoopVideoInfo.GetInstance().SendRequest(false);
            TimeManager.Instance.SetTime(100, StartGetPanoImage);

        }

        
        /// <summary>
        /// 直播图片
        /// </summary>
        void StartGetLiveImage()
        {
            // Same self-rescheduling poll as the panorama version, sent to the live info service.
            HttpLoopLiveInfo.GetInstance().m_stSendData.code = MovieMgr.Instance.CurrentUserData.CurrentVideoDetail.Id;
            HttpLoopLiveInfo.GetInstance().SendRequest(false);
            TimeManager.Instance.SetTime(100, StartGetLiveImage);

        }
      
    }
