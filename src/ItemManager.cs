/*
 * Holds the five inventory slot objects, the list of held item tags and the last tapped tag, shows
 * the pickup popup, and records picked-up items in PlayerPrefs for the collection count.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// アイテム欄（item1〜item5）と取得ポップアップ、取得済みアイテムの記録。
/// </summary>
public class ItemManager : MonoBehaviour {

	// アイテム欄のスロット
	public GameObject item1;
	public GameObject item2;
	public GameObject item3;
	public GameObject item4;
	public GameObject item5;

	// 所持アイテムのタグ（空きは ITEM_NONE）
	public List<string> itemList = new List<string> ();
	// 直前にタップしたアイテムのタグ
	public string tappedItem;

	// 取得ポップアップ
	[SerializeField]
	private GameObject itemPop;
	[SerializeField]
	private Image itemPopImage;

	public void OnTappedItem (string tag) {
		tappedItem = tag;
	}

	// 取得ポップアップを出して、図鑑用に取得済みを記録
	public void getItemPopup (string popName) {
		itemPop.SetActive (true);
		itemPopImage.sprite = Resources.Load<Sprite> (Const.POP_ITEM_IMAGE_PATH + popName);
		int number;
		// Names missing from the dictionary still show the popup but are not recorded, so
		// getItemCount never counts them.
		if (Const.ItemDicToNumber.TryGetValue (popName, out number)) {
			PlayerPrefs.SetInt (Const.ITEM_ + number, 1);
		}
	}

	public void hideItemPop () {
		itemPop.SetActive (false);
	}

	// 表示中のスロットを左から詰めて並べる
	public void ResetAllItemPos () {
		float x = 0f;
		foreach (GameObject slot in new GameObject[] { item1, item2, item3, item4, item5 }) {
			// Hidden slots take no place: with item2 hidden, item1 sits at 0, item3 at one TipSize
			// and item4 at two.
			if (slot.activeSelf) {
				slot.transform.localPosition = new Vector3 (x, 0f, 0f);
				x += Const.TipSize;
			}
		}
	}

	// 取得済みアイテムの数
	public int getItemCount () {
		int count = 0;
		foreach (int number in Const.ItemDicToName.Keys) {
			if (PlayerPrefs.GetInt (Const.ITEM_ + number, 0) == 1) {
				count++;
			}
		}
		return count;
	}
}
