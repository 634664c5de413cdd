/*
 * Plays a fixed sequence on enable: with the overlap raised, the "s_typing1" effect runs for 6
 * seconds, obj_boss cycles through sprites, the typing returns while two sweat images alternate,
 * and the scene fades with text to "spc". While the component is enabled, ItemUseAction is bound
 * to the "Manager"-tagged ActionManager, and the inventory helpers mirror itemManager.itemList
 * onto the five slot objects.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class SP_b_Action : MonoBehaviour
{
	[SerializeField]
	private GameObject obj_sweat;
	[SerializeField]
	private GameObject obj_sweat2;
	[SerializeField]
	private GameObject obj_boss;
	[SerializeField]
	private Sprite image_boss1;
	[SerializeField]
	private Sprite image_boss2;
	[SerializeField]
	private Sprite image_boss3;
	[SerializeField]
	private Sprite image_boss4;

	// 共通操作系
	[SerializeField]
	private GameObject gameOverlap;
	[SerializeField]
	private ItemManager itemManager;
	[SerializeField]
	private GameObject clearManager;
	[SerializeField]
	private GameObject gameOverManager;
	[SerializeField]
	private SnapScrollRect snapScroll;
	[SerializeField]
	private GameObject fadeText;


	public void Awake()
	{
		// StageManager をシーン再生時にインスタンス化
		if (SingletonMonoBehaviour<StageManager>.Instance == null) {
			GameObject obj = new GameObject("StageManager");
			obj.AddComponent<StageManager>();
		}
	}

	// シーン遷移などで無効になった時
	void OnDisable()
	{
		GameObject manager = GameObject.FindGameObjectWithTag("Manager");
		if (manager != null) {
			manager.GetComponent<ActionManager>().RemoveAction(new ActionManager.ItemDropAction(ItemUseAction));
		}
	}

	// シーン遷移後に有効になった時
	void OnEnable()
	{
		// ManagerにActingActionを登録
		GameObject manager = GameObject.FindGameObjectWithTag("Manager");
		if (manager != null) {
			manager.GetComponent<ActionManager>().AddAction(new ActionManager.ItemDropAction(ItemUseAction));
		}

		StartCoroutine (doSpB ());
	}

	// B が遷移した際の処理

	private IEnumerator doSpB()
	{
		gameOverlap.SetActive (true);
		SoundControl.Instance.playSE ("s_typing1", true);

		// Before the fade: 6 s of typing, boss3 for 2 s, boss4 for 4 s, boss3 for 1 s, then boss1
		// during 5 cycles of 0.8 s, for 17 seconds in all.
		yield return new WaitForSeconds (6f);
		SoundControl.Instance.StopSE ();

		obj_boss.GetComponent<Image>().sprite = image_boss3;
		yield return new WaitForSeconds (2f);
		obj_boss.GetComponent<Image>().sprite = image_boss4;
		yield return new WaitForSeconds (4f);
		obj_boss.GetComponent<Image>().sprite = image_boss3;

		yield return new WaitForSeconds (1f);
		obj_boss.GetComponent<Image> ().sprite = image_boss1;

		SoundControl.Instance.playSE ("s_typing1", true);
		// Five cycles of two 0.4-second waits give 4 seconds of alternation.
		for (int i = 0; i < 5; i++) {
			obj_sweat.SetActive (true);
			obj_sweat2.SetActive (false);
			yield return new WaitForSeconds (0.4f);
			obj_sweat.SetActive (false);
			obj_sweat2.SetActive (true);
			yield return new WaitForSeconds (0.4f);
		}
		SoundControl.Instance.StopSE ();
		// The overlap raised at the start stays on and becomes SceneFader's fade target for the
		// 5-second fade with fadeText.
		SingletonMonoBehaviour<SceneFader>.Instance.setFadeTarget (gameOverlap);
		SingletonMonoBehaviour<SceneFader>.Instance.FadeOutWithText (fadeText, "spc", 5.0f);
	}

	public void ItemUseAction(string self, string target, string tag, string targetTag)
	{
		if (tag == "item/key" &&
		    target == "Image_door") {
		} 
	}



	/// <summary>
	/// Adds itemManager.tappedItem after hiding the popup, then lowers the overlap.
	/// </summary>
	public void onTapItemGetOk()
	{
		SoundControl.Instance.playSE("s_OK", false);
		itemManager.hideItemPop ();
		addItem (itemManager.tappedItem);
		itemManager.ResetAllItemPos ();
		gameOverlap.SetActive (false);
	}



	/// <summary>
	/// Index 0 to 4 maps to item1 to item5, and later indexes reuse item5; "ITEM_NONE" hides an
	/// active slot, a key entry is tagged and shown with its current sprite, and other names are
	/// left alone.
	/// </summary>
	private void ResetItemList () {
		GameObject _item = itemManager.item1;
		for (int i = 0; i < itemManager.itemList.Count; i++) {
			if (i == 0) {
				_item = itemManager.item1;
			}
			if (i == 1) {
				_item = itemManager.item2;
			}
			if (i == 2) {
				_item = itemManager.item3;
			}
			if (i == 3) {
				_item = itemManager.item4;
			}
			if (i == 4) {
				_item = itemManager.item5;
			}
			if (_item.activeSelf && itemManager.itemList [i] == "ITEM_NONE") {
				_item.SetActive (false);
			} else if (itemManager.itemList [i] == "item/key") {
				_item.tag = "item/key";
				_item.SetActive (true);
			} 
		}
	}

	/// <summary>
	/// Reuses the first "ITEM_NONE" entry or appends, then redraws.
	/// </summary>
	private void addItem (string item)
	{
		bool added = false;
		for (var i = 0; i < itemManager.itemList.Count; i++) {
			if(itemManager.itemList[i] != null && itemManager.itemList[i] == "ITEM_NONE")  {
				itemManager.itemList[i] = item;
				added = true;
				break;
			}
		}
		if (!added) {
			itemManager.itemList.Add(item);
		}
		ResetItemList ();
	}

	/// <summary>
	/// Blanks every match in place so the other entries keep their slots.
	/// </summary>
	private void deleteItem (string item)
	{
		for (int i = 0; i < itemManager.itemList.Count; i++) {
			if (item == itemManager.itemList[i]) {
				itemManager.itemList[i] = "ITEM_NONE";
			}
		}
		ResetItemList();
	}
}
