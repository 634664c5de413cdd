/*
 * Runs the puzzle flow of another stage on the same pattern: taps collect the mohikan item into
 * the ItemManager inventory, and drops reach ItemUseAction through the ActionManager delegate
 * registered in OnEnable. Dropping it on obj_yank sets isMohikanUsed after a short swap animation.
 * Update then watches the SnapScrollRect page so that, once the player leaves page 1 and returns,
 * doAnim05 plays once, breaks the door and sets canTapDoor, which lets onTapDoor clear the stage.
 * The boss tap, opening the second locker and the bike tap each lead to a game over.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Stage13Action : MonoBehaviour {

	[SerializeField]
	GameObject object_door;
	[SerializeField]
	GameObject obj_yank1;
	[SerializeField]
	GameObject obj_yank2;
	[SerializeField]
	GameObject obj_locker1;
	[SerializeField]
	GameObject obj_locker2;
	[SerializeField]
	GameObject obj_boss17;
	[SerializeField]
	GameObject obj_otubone;
	[SerializeField]
	GameObject target_otubone;

	[SerializeField]
	GameObject obj_player;
	[SerializeField]
	GameObject obj_hahen;
	[SerializeField]
	GameObject obj_cone1;
	[SerializeField]
	GameObject obj_cone2;
	[SerializeField]
	GameObject obj_cones;
	[SerializeField]
	GameObject obj_bike;
	[SerializeField]
	GameObject obj_mohikan;
	[SerializeField]
	GameObject obj_ani5;


	[SerializeField]
	Sprite image_door_open;
	[SerializeField]
	Sprite image_door_broken;

	[SerializeField]
	Sprite image_locker_open;
	[SerializeField]
	Sprite image_locker_close;

	[SerializeField]
	Sprite image_bike_mohikan;

	[SerializeField]
	Sprite itemImgMohikan;

	bool isKeyDropToDoor = false;

	bool isLocker1Opened = false;
	bool isLocker2Opened = false;

	/// <summary>
	/// isMohikanUsed, isSceneChanged and isStartAnim form a one-way sequence read by OnCheckAnim05:
	/// item used, page left, animation started; none is reset.
	/// </summary>
	bool isMohikanUsed = false;

    bool isSceneChanged = false;

	bool canTapDoor = false;
	bool isDoorOpened = false;
 
    bool isStartAnim = false;
 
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
	/// Creates a StageManager object when none exists yet, so onTapDoor can read the stage number
	/// from the singleton.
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
	/// A new delegate for the same method on this instance compares equal to the one registered in
	/// OnEnable.
	/// </summary>
	void OnDisable()
	{
		GameObject manager = GameObject.FindGameObjectWithTag ("Manager");
		if (manager != null) {
			manager.GetComponent<ActionManager>().RemoveAction (new ActionManager.ItemDropAction (ItemUseAction));
		}
	}

	void OnEnable()
	{
		GameObject manager = GameObject.FindGameObjectWithTag ("Manager");
		if (manager != null) {
			manager.GetComponent<ActionManager>().AddAction (new ActionManager.ItemDropAction (ItemUseAction));
		}
	}

	public void OnTapBoss()
	{
		gameOverlap.SetActive (true);

		SoundControl.Instance.playSE ("s_ex");

		StartCoroutine (gameOverManager.GetComponent<GameOverManager> ().doGameOver (1, 1f));
	}

	/// <summary>
	/// id 0 toggles the first locker's sprite; opening locker 1 shows the boss and ends the game,
	/// with the blast sound delayed 0.2 seconds. Any other id only plays the locker sound.
	/// </summary>
	public void OnTapLocker(int id)
	{

		SoundControl.Instance.playSE ("s_locker");
		if (id == 0) {
			if (!isLocker1Opened) {
				obj_locker1.GetComponent<Image> ().sprite = image_locker_open;
				isLocker1Opened = true;
			} else {
				obj_locker1.GetComponent<Image> ().sprite = image_locker_close;
				isLocker1Opened = false;
			}
		} else if (id == 1) {
			if (!isLocker2Opened) {

				gameOverlap.SetActive (true);

				obj_locker2.GetComponent<Image> ().sprite = image_locker_open;

				StartCoroutine(SoundControl.Instance.playDelayedSE ("s_ex",0.2f));


				isLocker2Opened = true;
				obj_boss17.SetActive (true);
				StartCoroutine (gameOverManager.GetComponent<GameOverManager> ().doGameOver (1, 1f));
			} else {
				obj_locker2.GetComponent<Image> ().sprite = image_locker_close;
				isLocker2Opened = false;
			}

		}
	}

	/// <summary>
	/// Taking the bike blocks input and ends in game over 2 through doGO2.
	/// </summary>
	public void OnTapBike()
	{
		gameOverlap.SetActive (true);
		SoundControl.Instance.playSE ("s_set");

		obj_bike.SetActive (false);
		obj_player.SetActive (true);
		StartCoroutine (doGO2 ());
	}

	/// <summary>
	/// The tween waits 0.5 seconds before a 0.5-second slide; the game over starts one frame in
	/// without waiting for it.
	/// </summary>
	IEnumerator doGO2()
	{
		obj_otubone.SetActive (true);
		LeanTween.moveLocalX (obj_otubone, target_otubone.transform.localPosition.x, 0.5f).setDelay(0.5f);
		yield return null;
		StartCoroutine (gameOverManager.GetComponent<GameOverManager> ().doGameOver (2, 1f));
	}

	public void OnTapMohikan()
	{
		gameOverlap.SetActive (true);

		SoundControl.Instance.playSE ("s_get");
		obj_mohikan.SetActive (false);

		itemManager.OnTappedItem ("item/mohikan");
		itemManager.getItemPopup ("m73_mohawk_pop");


	}
	/// <summary>
	/// Hides obj_yank1, then doYanky shows obj_yank2 for half a second before setting isMohikanUsed
	/// and releasing input.
	/// </summary>
	public void OnUseMohikan()
	{
		gameOverlap.SetActive (true);
		deleteItem ("item/mohikan");
		SoundControl.Instance.playSE ("s_set");
		obj_yank1.SetActive (false);
		StartCoroutine (doYanky ());
	}
	IEnumerator doYanky()
	{
		obj_yank2.SetActive (true);
		yield return new WaitForSeconds (0.5f);
		obj_yank2.SetActive (false);
		isMohikanUsed = true;
		gameOverlap.SetActive (false);
	}
    /// <summary>
    /// Polled every frame because the trigger depends on the scroll page, not on a tap.
    /// </summary>
    private void Update()
    {
        OnCheckAnim05();
    }
    /// <summary>
    /// Example: the item is used while hIndex is 1, so isSceneChanged stays false; scrolling to
    /// another page sets it; returning to page 1 starts doAnim05, and isStartAnim keeps it from
    /// starting again.
    /// </summary>
    public void OnCheckAnim05()
    {
        if (snapScroll.hIndex == 1)
        {
            if (isMohikanUsed)
            {
                if (isSceneChanged && !isStartAnim)
                {
                    isStartAnim = true;
                    StartCoroutine(doAnim05());
                }
            }
        }
        else
        {
            if (isMohikanUsed)
                isSceneChanged = true;
        }
    }
	/// <summary>
	/// Input stays blocked throughout; the cones' Animator is enabled 1.6 seconds in, and 0.1
	/// seconds later the door breaks and canTapDoor opens the exit.
	/// </summary>
	IEnumerator doAnim05()
	{
        gameOverlap.SetActive(true);
        SoundControl.Instance.playSE("s_bike");
		obj_bike.SetActive (false);
		obj_ani5.SetActive(true);
        StartCoroutine(obj_ani5.GetComponentInChildren<SpriteAnimation>().StartAnimation());
        yield return new WaitForSeconds (1.6f);
        obj_cones.GetComponent<Animator>().enabled = true;

        yield return new WaitForSeconds(0.1f);
		SoundControl.Instance.StopSE();
		SoundControl.Instance.playSE ("s_BreakDoor");
		object_door.GetComponent<Image> ().sprite = image_door_broken;
		obj_hahen.SetActive (true);
		// Halts the SpriteAnimation coroutine started above, along with any other coroutine on
		// this component, before the animation object is hidden.
		StopAllCoroutines ();
		obj_ani5.SetActive (false);
		canTapDoor = true;
		gameOverlap.SetActive (false);
	}

	public void onTapDoor()
	{
		if (!canTapDoor) {
			return;
		}
		StartCoroutine (clearManager.GetComponent<ClearManager> ().doClear (6, SingletonMonoBehaviour<StageManager>.Instance.StageNumber));
	}

	/// <summary>
	/// Only the mohikan item dropped on the object named obj_yank has an effect.
	/// </summary>
	public void ItemUseAction(string self, string target, string tag, string targetTag)
	{
		if (tag == "item/mohikan" && target == "obj_yank") {
			this.OnUseMohikan ();
		}
	}




	public void onTapItemGetOk()
	{
		SoundControl.Instance.playSE ("s_OK");
		itemManager.hideItemPop ();
		addItem(itemManager.tappedItem);
		itemManager.ResetAllItemPos ();
		gameOverlap.SetActive (false);
	}




	/// <summary>
	/// Same slot redraw as in the other stage, but only the mohikan tag gets a sprite; other
	/// non-empty entries leave their slot untouched.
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
			} else if (itemManager.itemList [i] == "item/mohikan") {
				item.GetComponent<Image> ().sprite = itemImgMohikan;
				item.tag = "item/mohikan";
				item.SetActive (true);
			}
		}
	}

	/// <summary>
	/// Reuses the first ITEM_NONE entry, else appends the item, then redraws the slots.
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
	/// Entries are blanked to ITEM_NONE, not removed, so the other items keep their slot indices.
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
