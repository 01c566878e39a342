/*
 * Loads a web image into the RawImage on this object and holds back the first load until canvas
 * layout finishes, so the requested size matches the laid-out rectangle. Setting ImageUrl stops
 * any running load and trims the URL, then either loads at once or marks the image dirty;
 * LayoutComplete starts the pending load. Loads run as coroutines on the TextureManager singleton,
 * so they are stopped there when a new URL is set and when this object is destroyed.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(RawImage))]
public class WebImage : MonoBehaviour, ICanvasElement {

	public GameObject defaultImage;

	RawImage image
	{
		get
		{
			if (mImage==null&&null != this.gameObject&&null != this.gameObject.GetComponent<RawImage>())
			{
				mImage = this.gameObject.GetComponent<RawImage>();
			}
			return mImage;
		}
	}
	private RawImage mImage;
	private string mUrl;
	private bool isLayoutComplete;
	private bool isDirty;
	private Coroutine loadCoroutine;
    private Action<Texture2D> mTexture;
    private bool isSmallImg = true;

	void Awake()
	{
		mImage = gameObject.GetComponent<RawImage>();
	}

	void Start()
	{
		// Registering for a layout rebuild is what later brings the LayoutComplete call that
		// starts the first deferred load.
		CanvasUpdateRegistry.RegisterCanvasElementForLayoutRebuild(this);
	}
    public void LoadFinished(string url, Action<Texture2D> texture)
    {
        ImageUrl = url;
        mTexture = texture;
    }
	public string ImageUrl
	{
		get{ return mUrl;}
		set{
			if (loadCoroutine != null)
			{
				Singleton<TextureManager>.Instance.StopCoroutine(loadCoroutine);
				loadCoroutine = null;
			}
			mUrl = value;
			if (mUrl!=null)
			{
				// Everything from "/zoom/" onward is cut off, e.g. "a/b/zoom/200" becomes "a/b"; a
				// match at index 0 keeps the URL whole, since idx must be above 0.
				int idx = mUrl.IndexOf("/zoom/");
				if (idx>0)
				{
					mUrl = mUrl.Substring(0,idx);
				}
				if (isLayoutComplete)
				{
					LoadImage();
				}
				else 
				{
					isDirty = true;
				}
			}
			else if (image != null)
			{
				image.texture = null;
				if (defaultImage != null) {
					defaultImage.SetActive (true);
				}
                isSmallImg = true;
			}
			else
			{
				Debug.LogError("no image");
			}
		}
	}

	void LoadImage ()
	{
		isDirty = false;
		
		Vector2 size = GetComponent<RawImage>().GetPixelAdjustedRect().size;
		float scaleFactor = GetComponent<RawImage>().canvas.rootCanvas.scaleFactor;
		
		// The requested pixel size is the laid-out rect scaled by the root canvas factor, e.g. a
		// 100x50 rect at scale 2 asks for 200x100.
		Vector2 v = size * scaleFactor;

			loadCoroutine = Singleton<TextureManager>.Instance.StartCoroutine(LoadThumbnail(mUrl,(int)(v.x), (int)(v.y)));
	}
	IEnumerator LoadThumbnail(string url, int width, int height) {
        TexureResult result = TextureManager.LoadAsync(url, width, height);
        yield return result;
        if (string.IsNullOrEmpty(result.error) && image!=null&&isSmallImg)
        {
            var texture2D = result.texture2D;
            // A callback set through LoadFinished receives the texture once and is then cleared;
            // without one, the texture goes straight onto the RawImage.
            if (mTexture != null)
            {
                mTexture(texture2D);
                mTexture = null;
            }
            else
            {
                image.texture = result.texture;
            }
            if(defaultImage != null)
            {
                defaultImage.SetActive(false);
            }
			if (!mImage.enabled) {
				mImage.enabled = true;
			}
			if(null!=transform.parent.FindChild("Imgtip_bk") && !transform.parent.FindChild("Imgtip_bk").gameObject.activeSelf)
			{
				transform.parent.FindChild("Imgtip_bk").gameObject.SetActive(true);

			}
        }
    }

	void OnDestroy()
	{
		if (loadCoroutine != null)
		{
			Singleton<TextureManager>.Instance.StopCoroutine(loadCoroutine);
		}
	}

	public void Rebuild(CanvasUpdate executing)
	{
	}

	public void LayoutComplete()
	{
		if (IsDestroyed())
			return;
		isLayoutComplete = true;
		if (isDirty)
		{
			LoadImage();
		}
	}

	public void GraphicUpdateComplete()
	{
	}
	
	public bool IsDestroyed()
	{
		return this == null;
	}
	Transform ICanvasElement.transform { get { return transform; } }
}
