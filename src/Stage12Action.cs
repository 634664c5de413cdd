/*
 * Drives the puzzle flow of one stage: taps on scene objects collect items into the shared
 * ItemManager inventory, and dropped items reach ItemUseAction through the ActionManager delegate
 * registered in OnEnable. Taking the beer from the lower freezer and dropping it on the boss sets
 * isBierUsed after a one-second drink animation, which turns the water tap from a game over into a
 * pickup. Water dropped on the flower reveals the key, and the key dropped on the door sets
 * isKeyDropToDoor so the door tap clears the stage. gameOverlap blocks input during popups and
 * animations and is switched off when a pickup is confirmed or an animation ends.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Stage12Action : MonoBehaviour {

	[SerializeField]
	GameObject object_door;
	[SerializeField]
	GameObject obj_boss;
	[SerializeField]
	GameObject obj_water;
	[SerializeField]
	GameObject obj_book;
	[SerializeField]
	GameObject obj_boss10;
	[SerializeField]
	GameObject target_boss10;

	[SerializeField]
	GameObject obj_sink_open;
	[SerializeField]
	GameObject obj_sink_close;
	[SerializeField]
	GameObject obj_frz_up_open;
	[SerializeField]
	GameObject obj_frz_up_close;
	[SerializeField]
	GameObject obj_frz_down_open;
	[SerializeField]
	GameObject obj_frz_down_close;

	[SerializeField]
	GameObject obj_bier;
	[SerializeField]
	GameObject obj_player16;
	[SerializeField]
	GameObject obj_flower;
	[SerializeField]
	GameObject obj_key;

	[SerializeField]
	Sprite image_door_open;
	[SerializeField]
	Sprite img_boss2;
	[SerializeField]
	Sprite img_boss14;
	[SerializeField]
	Sprite img_boss15;
	[SerializeField]
	Sprite img_flower2;

	[SerializeField]
	Sprite itemImgBier;
	[SerializeField]
	Sprite itemImgBook;
	[SerializeField]
	Sprite itemImgKey;
	[SerializeField]
	Sprite itemImgWater;


	/// <summary>
	/// Set only by OnKeyUse; onTapLockedDoor refuses to clear the stage until it is true.
	/// </summary>
	bool isKeyDropToDoor = false;

	/// <summary>
	/// Each open flag mirrors which of its paired open and close objects is shown, so each toggle
	/// handler knows which way to flip.
	/// </summary>
	bool isSinkOpen = false;
	bool isFrzUpOpen = false;
	bool isFrzDownOpen = false;

	/// <summary>
	/// isBierUsed becomes true only at the end of doBier; it disarms the boss tap and makes the
	/// water tap a pickup. hasBier keeps the beer hidden in the freezer once it is set.
	/// </summary>
	bool isBierUsed = false;
	bool hasBier = false;

	bool canTapDoor = false;
	bool isDoorOpened = false;

	bool hasKey = false;

	[SerializeField]
	GameObject gameOverlap;
	[SerializeField]
	ItemManager itemManager;

	[SerializeField]
	GameObject clearManager;

	[SerializeField]
	GameObject gameOverManager;

	[SerializeField]
	SnapScrollRect snapScroll;

	/// <summary>
	/// Creates a StageManager object when none exists yet, so onTapLockedDoor can read the stage
	/// number from the singleton.
	/// </summary>
	public void Awake()
	{
		if(SingletonMonoBehaviour<StageManager>.Instance == null)
		{
			GameObject obj = new GameObject ("StageManager");
			obj.AddComponent<StageManager> ();
		}

	}
	/// <summary>
	/// A freshly built delegate for the same method on this instance compares equal to the one
	/// added in OnEnable, so the matching entry can be removed. Nothing happens when no object is
	/// tagged Manager.
	/// </summary>
	void OnDisable()
	{
		GameObject manager = GameObject.FindGameObjectWithTag ("Manager");
		if (manager != null) {
			manager.GetComponent<ActionManager>().RemoveAction (new ActionManager.ItemDropAction (ItemUseAction));
		}
	}

	/// <summary>
	/// Routes item drops to ItemUseAction only while this component is enabled.
	/// </summary>
	void OnEnable()
	{
		GameObject manager = GameObject.FindGameObjectWithTag ("Manager");
		if (manager != null) {
			manager.GetComponent<ActionManager>().AddAction (new ActionManager.ItemDropAction (ItemUseAction));
		}
	}

	/// <summary>
	/// The book only enters the inventory in onTapItemGetOk, which then starts the boss game over
	/// for it.
	/// </summary>
	public void OnTapBook()
	{
		gameOverlap.SetActive (true);
		obj_book.SetActive (false);
		hasBier = true;
		SoundControl.Instance.playSE ("s_get");
		itemManager.OnTappedItem ("item/book");


		itemManager.getItemPopup ("m177_book_pop");

	}

	/// <summary>
	/// The beer goes into the inventory only when the popup is confirmed; hasBier stops the freezer
	/// from showing it again.
	/// </summary>
	public void OnTapBier()
	{
		gameOverlap.SetActive (true);
		obj_bier.SetActive (false);
		hasBier = true;
		SoundControl.Instance.playSE ("s_get");
		itemManager.OnTappedItem ("item/bier");


		itemManager.getItemPopup ("m71_beer_pop");
	}

	public void OnTapSink()
	{
		SoundControl.Instance.playSE ("s_open");
		if (!isSinkOpen) {
			obj_sink_close.SetActive (false);	
			obj_sink_open.SetActive (true);
			isSinkOpen = true;
		} else {
			obj_sink_close.SetActive (true);	
			obj_sink_open.SetActive (false);
			isSinkOpen = false;
		}
	}
	public void OnTapFrzUp()
	{
		SoundControl.Instance.playSE ("s_open");
		if (!isFrzUpOpen) {
			obj_frz_up_close.SetActive (false);	
			obj_frz_up_open.SetActive (true);
			isFrzUpOpen = true;
		} else {
			obj_frz_up_close.SetActive (true);	
			obj_frz_up_open.SetActive (false);
			isFrzUpOpen = false;
		}
	}
	/// <summary>
	/// Besides toggling the door, shows the beer only while this freezer is open and hasBier is
	/// false; closing always hides it.
	/// </summary>
	public void OnTapFrzDown()
	{
		SoundControl.Instance.playSE ("s_open");
		if (!isFrzDownOpen) {
			obj_frz_down_close.SetActive (false);	
			obj_frz_down_open.SetActive (true);
			isFrzDownOpen = true;
			obj_bier.SetActive (!hasBier);
		} else {
			obj_frz_down_close.SetActive (true);	
			obj_frz_down_open.SetActive (false);
			isFrzDownOpen = false;
			obj_bier.SetActive (false);
		}
	}


	/// <summary>
	/// Tapping the boss ends the game until the beer has been given; afterwards the tap does
	/// nothing.
	/// </summary>
	public void onTapBoss()
	{
		if (isBierUsed == true) {
			return;
		}

		gameOverlap.SetActive (true);

		SoundControl.Instance.playSE ("s_ex");

		obj_boss.GetComponent<Image> ().sprite = img_boss2;
		StartCoroutine (gameOverManager.GetComponent<GameOverManager> ().doGameOver (1, 1f));
	}


	/// <summary>
	/// Before the beer is used this tap ends the game like the boss tap; afterwards it collects the
	/// water.
	/// </summary>
	public void OnTapWater()
	{
		if (isBierUsed == false) {
			gameOverlap.SetActive (true);

			SoundControl.Instance.playSE ("s_ex");


			obj_boss.GetComponent<Image> ().sprite = img_boss2;
			StartCoroutine (gameOverManager.GetComponent<GameOverManager> ().doGameOver (1, 1f));
		} else {
			gameOverlap.SetActive (true);
			obj_water.SetActive (false);
			SoundControl.Instance.playSE ("s_get");
			itemManager.OnTappedItem ("item/water");
			itemManager.getItemPopup ("m70_water_pop");
		}
	}


	public void OnTapKey()
	{
		gameOverlap.SetActive (true);
		obj_key.SetActive (false);


		SoundControl.Instance.playSE ("s_get");
		itemManager.OnTappedItem ("item/key");


		itemManager.getItemPopup ("m05_key_pop");
	}



	/// <summary>
	/// Waits one second with input blocked before starting game over 3.
	/// </summary>
	IEnumerator doGameOver3()
	{
		gameOverlap.SetActive (true);

		yield return new WaitForSeconds (1f);
		SoundControl.Instance.playSE ("s_ex");

		StartCoroutine (gameOverManager.GetComponent<GameOverManager> ().doGameOver (3, 1f));
	}

	/// <summary>
	/// The flag set here is what lets onTapLockedDoor clear the stage.
	/// </summary>
	public void OnKeyUse()
	{
		SoundControl.Instance.playSE ("s_door_open");
		object_door.GetComponent<Image> ().sprite = image_door_open;
		deleteItem ("item/key");
		isKeyDropToDoor = true;
	}

	public void onTapLockedDoor()
	{
		if (!isKeyDropToDoor) {
			SoundControl.Instance.playSE ("s_dont_open");
			return;
		}
		StartCoroutine (clearManager.GetComponent<ClearManager> ().doClear (5, SingletonMonoBehaviour<StageManager>.Instance.StageNumber));
	}

	void OnBierUse()
	{

		deleteItem ("item/bier");
		StartCoroutine (doBier ());
	}

	/// <summary>
	/// The boss shows one sprite while the drink sound plays, then after one second the final
	/// sprite; only then is isBierUsed set and input released, so taps during that second are
	/// blocked.
	/// </summary>
	IEnumerator doBier()
	{
		gameOverlap.SetActive (true);

		obj_boss.GetComponent<Image> ().sprite = img_boss15;

		SoundControl.Instance.playSE ("s_drink");
		yield return new WaitForSeconds (1f);

		obj_boss.GetComponent<Image> ().sprite = img_boss14;
		isBierUsed = true;
		gameOverlap.SetActive (false);
	}

	public void OnUseWater()
	{
		deleteItem ("item/water");
		StartCoroutine (doWater ());
	}

	/// <summary>
	/// Shows the player sprite for two seconds while watering, then changes the flower and reveals
	/// the key that OnTapKey picks up.
	/// </summary>
	IEnumerator doWater()
	{
		gameOverlap.SetActive (true);

		obj_player16.SetActive (true);
		SoundControl.Instance.playSE ("s_water");
		yield return new WaitForSeconds (2f);
		obj_player16.SetActive (false);

		SoundControl.Instance.playSE ("s_star");
		obj_flower.GetComponent<Image> ().sprite = img_flower2;

		obj_key.SetActive (true);
		gameOverlap.SetActive (false);
	}

	/// <summary>
	/// Dispatches a drop by item tag and the name of the object it landed on; any other pair is
	/// ignored here.
	/// </summary>
	public void ItemUseAction(string self, string target, string tag, string targetTag)
	{
		if (tag == "item/bier" && target == "obj_boss") {
			this.OnBierUse ();
		} else if (tag == "item/key" && target == "Image_door") {
			this.OnKeyUse ();
		} else if (tag == "item/water" && target == "obj_flower") {
			this.OnUseWater ();
		}
	}


	/// <summary>
	/// The book is checked after the overlay is switched off, and doBoss10 switches it on again
	/// straight away.
	/// </summary>
	public void onTapItemGetOk()
	{
		SoundControl.Instance.playSE ("s_OK");
		itemManager.hideItemPop ();
		addItem(itemManager.tappedItem);
		itemManager.ResetAllItemPos ();
		gameOverlap.SetActive (false);

		if (itemManager.tappedItem == "item/book") {
			SoundControl.Instance.playSE ("s_ex");
			StartCoroutine(doBoss10 ());
		}
	}

	/// <summary>
	/// Slides the boss in over 0.3 seconds and starts game over 18 one frame later, while the tween
	/// still runs.
	/// </summary>
	IEnumerator doBoss10()
	{
		gameOverlap.SetActive (true);
		obj_boss10.SetActive (true);
		LeanTween.moveLocalX (obj_boss10, target_boss10.transform.localPosition.x, 0.3f);
		yield return null;
		StartCoroutine (gameOverManager.GetComponent<GameOverManager> ().doGameOver (18, 1f));
	}


	/// <summary>
	/// Redraws slot objects from itemList, with index 0 to 4 mapped to item1 to item5: an ITEM_NONE
	/// entry hides a shown slot, and a known tag sets the slot's sprite and tag and shows it.
	/// Example: [item/key, ITEM_NONE] shows item1 with the key sprite and hides item2 if visible.
	/// </summary>
	void ResetItemList()
	{

		GameObject item = itemManager.item1;

		for (var i = 0; i < itemManager.itemList.Count; i++) {
			if(i == 0)
				item = itemManager.item1;
			if(i == 1)
				item = itemManager.item2;
			if(i == 2)
				item = itemManager.item3;
			if(i == 3)
				item = itemManager.item4;
			if(i == 4)
				item = itemManager.item5;

			if (item.activeSelf && itemManager.itemList [i] == "ITEM_NONE") {
				item.SetActive (false);
			} else if (itemManager.itemList [i] == "item/key") {
				item.GetComponent<Image> ().sprite = itemImgKey;
				item.tag = "item/key";
				item.SetActive (true);
			} else if (itemManager.itemList [i] == "item/bier") {
				item.GetComponent<Image> ().sprite = itemImgBier;
				item.tag = "item/bier";
				item.SetActive (true);
			} else if (itemManager.itemList [i] == "item/book") {
				item.GetComponent<Image> ().sprite = itemImgBook;
				item.tag = "item/book";
				item.SetActive (true);
			} else if (itemManager.itemList [i] == "item/water") {
				item.GetComponent<Image> ().sprite = itemImgWater;
				item.tag = "item/water";
				item.SetActive (true);
			}
		}
	}

	/// <summary>
	/// Fills the first ITEM_NONE entry, skipping nulls, and appends only when none is free; e.g.
	/// [item/key, ITEM_NONE] plus item/water becomes [item/key, item/water]. The slots are then
	/// redrawn.
	/// </summary>
	void addItem(string item)
	{
		bool added = false;
		for (var i = 0; i < itemManager.itemList.Count; i++) {
			if (itemManager.itemList [i] != null) {
				if (itemManager.itemList [i] == "ITEM_NONE") {
					itemManager.itemList [i] = item;
					added = true;
					break;
				}
			}
		}
		if (!added) {
			itemManager.itemList.Add (item);
		}
		ResetItemList ();
	}
	/// <summary>
	/// Blanks every matching entry to ITEM_NONE instead of removing it, so later items keep their
	/// slot indices and addItem can reuse the gap.
	/// </summary>
	void deleteItem(string item)
	{
		for (var i = 0; i < itemManager.itemList.Count; i++) {
			if (item == itemManager.itemList [i]) {
				itemManager.itemList [i] = "ITEM_NONE";
			}
		}
		ResetItemList ();
	}
}
