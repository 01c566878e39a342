/*
 * A toggle tab showing a shop window name in scrolling text; turning it on passes its data to
 * onTrigger, hovering enlarges the text and starts its scroll, and leaving stops the scroll and
 * sets the size back to match the selection state. SetBackground shapes the tab by its place among
 * its siblings, taken in groups of three.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using UnityEngine.EventSystems;

public class TopTagItem : BaseDataItem, IPointerEnterHandler, IPointerExitHandler
{
	public MaskScrollText channelName;
	public Sprite halfCapsule;
	public Sprite capsule;
	public System.Action<ShopWindowData> onTrigger;
	private int primeFontSize;
	private bool toggleIsOn = false;

	private ShopWindowData mData;
	public override WData data
	{

		get
		{
			return mData;
		}

		set
		{
			mData = value as ShopWindowData;
			if (mData != null)
			{
				channelName.RealText = mData.shop_window_name;
			}
		}
	}

	//初始化获取原始字体大小
	void Awake()
	{
		primeFontSize = channelName.FontSize;
		// The bar turns its first toggle on in code, which must reach OnValueChange.
		GetComponent<Toggle>().onValueChanged.AddListener(OnValueChange);
	}

	public void OnValueChange(bool isOn)
	{
		if (isOn && onTrigger != null)
			onTrigger(mData);
		//字体变大
		toggleIsOn = isOn;
		SetTextStatus(toggleIsOn);
	}

	//字体变大
	public void OnPointerEnter(PointerEventData eventData)
	{
		SetTextStatus(true);
		channelName.OnScroll();
	}

	//字体恢复
	public void OnPointerExit(PointerEventData eventData)
	{
		SetTextStatus(toggleIsOn);
		channelName.OnStopScroll();
	}

	//设置text状态,是否为放大状态
	private void SetTextStatus(bool isOn)
	{
		if (isOn)
		{
			channelName.TextColor = Color.white;
			channelName.FontSize = primeFontSize + 2;
		}
		else
		{
			channelName.FontSize = primeFontSize;
			channelName.TextColor = new Color(1, 1, 1, 0.6f);
		}
	}

	public void SetBackground()
	{
		Image img = GetComponent<Toggle>().targetGraphic as Image;
		Image pic = GetComponent<Toggle>().graphic as Image;
		// Reads position and child count at call time, so call it after all siblings are in place.
		int siblingIndex = transform.GetSiblingIndex();

		// Integer division rounds the count down to whole triples; with seven children, indices
		// zero to five fall here and index six goes to the else branch.
		if (siblingIndex < this.transform.parent.childCount / 3 * 3)
		{
			siblingIndex = siblingIndex % 3;
			// Within a triple the middle tab gets no sprite and the right one a mirrored half
			// capsule.
			if (siblingIndex == 1)
			{

				img.transform.SetScaleX(1);
				img.sprite = null;
				pic.sprite = null;
			}
			else if (siblingIndex == 2)
			{

				img.transform.SetScaleX(-1);
				img.sprite = halfCapsule;
				pic.sprite = halfCapsule;
			}
			else if (siblingIndex == 0)
			{
				img.transform.SetScaleX(1);
				img.sprite = halfCapsule;
				pic.sprite = halfCapsule;

			}
		}
		else
		{
			// One leftover tab gets a full capsule; two leftovers get a half capsule and its
			// mirror.
			if (this.transform.parent.childCount % 3 == 1)
			{
				siblingIndex = siblingIndex % 3;
				if (siblingIndex == 0)
				{
					img.transform.SetScaleX(1);
					img.sprite = capsule;
					pic.sprite = capsule;
				}

			}
			else
			{
				siblingIndex = siblingIndex % 3;
				if (siblingIndex == 0)
				{

					img.transform.SetScaleX(1);
					img.sprite = halfCapsule;
					pic.sprite = halfCapsule;
				}
				else if (siblingIndex == 1)
				{

					img.transform.SetScaleX(-1);
					img.sprite = halfCapsule;
					pic.sprite = halfCapsule;
				}
			}
		}



	}
}
