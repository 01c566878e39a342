/*
 * Sets up one selectable interaction entry for a node: InitData stores the node and its owning
 * CinemaInteractManager and shows the node title. In mode 1 it places the entry in space from the
 * node's xyz values and keeps it turned like the main camera; in any other mode it loads the
 * node's small picture into the thumbnail instead. A click goes back to the manager through
 * OnItemClick, which passes the stored node to ClickItem.
 */
using LitJson;
using UnityEngine;
using RallaLia;
using UnityEngine.UI;
using System.Collections;
using System.Globalization;


/// <summary>
/// 一个位置出来的三个按钮
/// </summary>
public class CinemaInteractItem : MonoBehaviour
{
    /// <summary>
    /// 当前的管理器
    /// </summary>
    private CinemaInteractManager mCurrentParentManager;

    /// <summary>
    /// 缩略图
    /// </summary>
    public Image webUrlbg;
    /// <summary>
    /// 互动名字
    /// </summary>
    public Text txtName;
    /// <summary>
    /// 倒计时
    /// </summary>
    public Text txtTime;

    /// <summary>
    /// 互动数据
    /// </summary>

    NODES mInteractData;

    /// <summary>
    /// 主相机
    /// </summary>
    private Camera mainCamera_;

    /// <summary>
    /// 初始化数据
    /// </summary>
    /// <param name="mIdata"></param>
    /// <param name="mp"></param>
    public void InitData(NODES mIdata, CinemaInteractManager mp,int InractMode)
    {
        mCurrentParentManager = mp;
        mInteractData = mIdata;
        txtName.text = mInteractData.title;
        Debug.Log("dd ="+ InractMode);
        if (InractMode == 1)
        {
            mainCamera_ = RallaLia.VrInterface.GetMainCamera();
            Debug.Log("mInteractData.xyz =" + mInteractData.xyz);
            if (mInteractData.xyz != null)
            {
                Debug.LogError("  x=" + mInteractData.xyz.x + "  y="+ mInteractData.xyz.y + " z="+ mInteractData.xyz.z);
                // xyz holds strings; float.Parse throws on a missing or non-numeric value, and the
                // values are read with the invariant culture's decimal separator.
                Vector3 mRectPos = PointInPoly.Instance.FindArea(float.Parse(mInteractData.xyz.x, CultureInfo.InvariantCulture), float.Parse(mInteractData.xyz.y, CultureInfo.InvariantCulture), float.Parse(mInteractData.xyz.z, CultureInfo.InvariantCulture));
                this.transform.localPosition = mRectPos;
                // z sets both this scale and the distance (FindArea scales its direction to z
                // times 500), so z = 2 gives a point 1000 units out at double size.
                this.transform.localScale = new Vector3(float.Parse(mInteractData.xyz.z, CultureInfo.InvariantCulture), float.Parse(mInteractData.xyz.z, CultureInfo.InvariantCulture), 1);
            }
            // The loop never ends by itself; Unity stops it when the object is disabled or
            // destroyed.
            StartCoroutine(LookAtCamera());
        }
        else
        {
            StartCoroutine(DownloadImage(mInteractData.smallPic, webUrlbg));
        }
        
    }

    IEnumerator DownloadImage(string url, Image image)
    {
        Debug.Log("downloading new image:" + url.GetHashCode());
        WWW www = new WWW(url);
        Debug.Log("wurl=" + url);
        yield return www;
        // On a request error or an empty body nothing is assigned, and the image keeps its current
        // sprite.
        if (string.IsNullOrEmpty(www.error))
        {
            Debug.Log("www.is = "+ www.error + "  url="+ url + "  www.bytesDownloaded="+ www.bytesDownloaded);
            if (www.isDone && www.bytes != null && www.bytesDownloaded > 0)
            {
                // LoadImage resizes the zero-sized texture to the decoded picture, so the rect
                // built from width and height covers all of it; pivot (0,0) is the bottom-left
                // corner.
                Texture2D mTexture2d = new Texture2D(0, 0, TextureFormat.ARGB32, false);
                mTexture2d.LoadImage(www.bytes);
                Sprite m_Sprite = Sprite.Create(mTexture2d, new Rect(0, 0, mTexture2d.width, mTexture2d.height), new Vector2(0, 0));
                image.sprite = m_Sprite;
            }
        }

    }

    IEnumerator LookAtCamera()
    {
        while (true)
        {
            // Copies the camera's rotation, so the entry faces the same way as the view; it
            // updates twice a second and can lag by up to half a second.
            this.transform.rotation = mainCamera_.transform.rotation;
            yield return new WaitForSeconds(0.5f);
        }
    }


    public void OnItemClick()
    {
        mCurrentParentManager.ClickItem(mInteractData);
    }

   
}
