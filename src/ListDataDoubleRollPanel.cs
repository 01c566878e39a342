/*
 * Pages a list by rolling between two renderers: the visible one and a hidden clone. The clone
 * receives the next page, then the two swap roles.
 */
using UnityEngine;

public class ListDataDoubleRollPanel : ListDataBasePanel
{
	protected ListDataRenderer tempDataRender;

	public override void Open (int pageNum,bool justRefresh=false)
	{
		// The clone is made at most once, only when there is more than one page, under the same
		// parent, and it starts hidden.
		if (pagesCount > 1 && tempDataRender == null) {
			tempDataRender = GameObject.Instantiate (dataRender.gameObject, dataRender.transform.parent, false).GetComponent<ListDataRenderer>();
			tempDataRender.gameObject.SetActive (false);
		}
		base.Open (pageNum,justRefresh);
	}

	protected override void OpenPage(int idx)
	{
		if (idx >= 1 && idx <= pagesCount && idx != currentPageIndex) {
			var wData = new ShopWindowData ();
			// Slices the page from panelData. With maxItemCount 6 and idx 3 it takes indexes 12 to
			// 17, cut short at panelData.Count.
			for (int j = (idx - 1) * maxItemCount; j < (idx) * maxItemCount && j < panelData.Count; j++) {
				wData.AddWData (panelData [j]);
			}

			// The first page opened (currentPageIndex 0) fills the visible renderer without
			// animating. Later moves fill the hidden renderer, roll it in and swap the references,
			// so dataRender always names the shown renderer.
			if (idx > currentPageIndex && currentPageIndex == 0) {
				dataRender.SetListData (wData);
			} else if(idx > currentPageIndex) {
				var temp = tempDataRender;
				temp.SetListData (wData);
				tempDataRender.GetComponent<UIDoubleRollController> ().Show (UIDoubleRollController.RollDirection.RollRight,null);
				dataRender.GetComponent<UIDoubleRollController> ().Hide (UIDoubleRollController.RollDirection.RollLeft,null);
				tempDataRender = dataRender;
				dataRender = temp;
			} else {
				var temp = tempDataRender;
				temp.SetListData (wData);
				tempDataRender.GetComponent<UIDoubleRollController> ().Show (UIDoubleRollController.RollDirection.RollLeft,null);
				dataRender.GetComponent<UIDoubleRollController> ().Hide (UIDoubleRollController.RollDirection.RollRight,null);
				tempDataRender = dataRender;
				dataRender = temp;
			}

			currentPageIndex = idx;
		}
	}

}
