/*
 * Drives one stage's puzzle from UI tap handlers and item drops. Picking up the orange or remote
 * opens a popup through ItemManager. onTapItemGetOk then stores the item in the shared itemList
 * and redraws the inventory slots. Dropped items reach ItemUseAction through the ActionManager
 * registration made in OnEnable. Once the orange is placed and the TV is on, Update watches the
 * scroll page: the player must leave page 2 and return before doKotatu runs. After that the door
 * can be opened and tapped again to clear, while tapping obj_kotatu ends the game.
 */
using UnityEngine;
using UnityEngine.UI;

public class Stage16Action : MonoBehaviour
{

	[SerializeField]
	private GameObject object_door;

	[SerializeField]
	private GameObject
	obj_boss3,
	obj_otu,
	obj_bosses,
	obj_open_shelf_up,
	obj_open_shelf_mid,
	obj_open_shelf_down,
	obj_shelf_root,
	obj_remocon,
	obj_orange,
	obj_tv,
	obj_kotatu,
	obj_mikanSet;

	[SerializeField]
	private Sprite image_door_open;

	[SerializeField]
	private Sprite
	imgTVon,
	imgTvOff,
	imgKotatu2,
	imgKotatu3,
	itemImgOrange,
	itemImgRemocon;

	private bool isKeyDropToDoor;
	private bool isShelfOpened;
	private bool hashRemocon;
	private bool hasOrange;
	/// <summary>
	/// Flipped by every remote use, so a second use turns the TV off again and makes
	/// OnCheckKotatu's condition false.
	/// </summary>
	private bool isRemoconUsed;
	private bool isOrangeUsed;
	private bool isKotatuChanged;
	/// <summary>
	/// Set once both items are used while the page is not 2, and never reset here, so it records
	/// that the player scrolled away at least once after both uses.
	/// </summary>
	private bool isSceneChanged;
	private bool canTapDoor;
	private bool isDoorOpened;

	/// <summary>
	/// Switched on while a popup or timed sequence runs, and switched off again in onTapItemGetOk.
	/// </summary>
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


	/// <summary>
	/// Creates a StageManager if none exists, since onTapDoor reads
	/// StageManager.Instance.StageNumber when starting the clear.
	/// </summary>
	public void Awake(){
		if (SingletonMonoBehaviour<StageManager>.Instance == null) {
			GameObject obj = new GameObject("StageManager");
			obj.AddComponent<StageManager>();
		}
	}

	/// <summary>
	/// Removes the delegate that OnEnable added, so a disabled stage stops receiving item drops;
	/// nothing is registered or removed if no object is tagged Manager.
	/// </summary>
	void OnDisable ()
	{
		GameObject manager = GameObject.FindGameObjectWithTag ("Manager");
		if (manager != null) {
			manager.GetComponent<ActionManager> ().RemoveAction (ItemUseAction);
		}
	}

	void OnEnable ()
	{
		GameObject manager = GameObject.FindGameObjectWithTag ("Manager");

		if (manager != null) {
			manager.GetComponent<ActionManager> ().AddAction (ItemUseAction);
		}
	}

	/// <summary>
	/// Polls every frame so the kotatu check follows the current snapScroll page.
	/// </summary>
	void Update ()
	{
		OnCheckKotatu();
	}

	/// <summary>
	/// Hides the boss figures, shows the second kotatu sprite and sets canTapDoor; OnCheckKotatu
	/// guards it with isKotatuChanged so it runs once.
	/// </summary>
	void doKotatu(){
		obj_boss3.SetActive (false);
		obj_otu.SetActive (false);
		obj_kotatu.GetComponent<Image> ().sprite = imgKotatu2;
		canTapDoor = true;
	}

	/// <summary>
	/// Example: use the orange and remote while on page 2 and nothing happens; scroll to page 1 and
	/// isSceneChanged becomes true; return to page 2 and doKotatu runs. Using the remote again
	/// before returning sets isRemoconUsed false, so the change waits.
	/// </summary>
	public void OnCheckKotatu(){
		if (snapScroll.hIndex == 2 &&isRemoconUsed && isOrangeUsed) {
			if (isSceneChanged == true) {
				if (isKotatuChanged == false) {
					//do kotatu woriage
					isKotatuChanged = true;
					doKotatu ();
				}
			}
		} else {
			if (isOrangeUsed && isRemoconUsed && snapScroll.hIndex != 2) {
				isSceneChanged = true;
			}
		}
	}

	/// <summary>
	/// Does nothing until doKotatu has run; after that it shows the third sprite and starts the
	/// same game over as OnTapBosses.
	/// </summary>
	public void OnTapKotatu(){
		if (isKotatuChanged) {
			gameOverlap.SetActive (true);
			SoundControl.Instance.playSE ("s_ex", false);
			//show gameover 
			obj_kotatu.GetComponent<Image> ().sprite = imgKotatu3;
			StartCoroutine(gameOverManager.GetComponent<GameOverManager>().doGameOver(5,1.0f));
		}
	}

	public void OnTapBosses(){
		gameOverlap.SetActive (true);
		SoundControl.Instance.playSE ("s_ex", false);
		obj_boss3.SetActive (false);
		obj_otu.SetActive (false);
		obj_bosses.SetActive (true);

		//GameOver
		StartCoroutine(gameOverManager.GetComponent<GameOverManager>().doGameOver(5,1.0f));

	}

	/// <summary>
	/// Only records the tapped item and shows the popup; the orange enters itemList later, when
	/// onTapItemGetOk adds itemManager.tappedItem.
	/// </summary>
	public void OnTapOrange(){
		gameOverlap.SetActive (true);		
		obj_orange.SetActive (false);
		SoundControl.Instance.playSE ("s_get", false);
		hasOrange = true;
		//get item orange
		itemManager.OnTappedItem ("item/orange");
		itemManager.getItemPopup ("m93_orange_pop");
	}
	public void OnTapRemoCon(){
		gameOverlap.SetActive (true);
		obj_remocon.SetActive (false);
		SoundControl.Instance.playSE ("s_get", false);
		hashRemocon = true;
		//get item 
		itemManager.OnTappedItem ("item/remocon2");
		itemManager.getItemPopup ("m96_remocon2_pop");
	}
	//open the shelfs
	public void OnTapShelfs(int id){
		SoundControl.Instance.playSE ("s_open",false);
		if (isShelfOpened == false) {
			isShelfOpened = true;
			obj_shelf_root.SetActive (true);
			if (id == 0) {
				obj_open_shelf_up.SetActive (true);
				obj_open_shelf_mid.SetActive (false);
				obj_open_shelf_down.SetActive (false);
			} else if (id == 1) {
				obj_open_shelf_up.SetActive (false);
				obj_open_shelf_mid.SetActive (true);
				obj_open_shelf_down.SetActive (false);
			} else if (id == 2) {
				obj_open_shelf_up.SetActive (false);
				obj_open_shelf_mid.SetActive (false);
				obj_open_shelf_down.SetActive (true);
			}
		} else {
			isShelfOpened = false;
			obj_open_shelf_up.SetActive (false);
			obj_open_shelf_mid.SetActive (false);
			obj_open_shelf_down.SetActive (false);
			obj_shelf_root.SetActive (false);
		}
	}


	public void OnTapOpenedShelf(){
		SoundControl.Instance.playSE ("s_open",false);
		isShelfOpened = false;
		obj_open_shelf_up.SetActive (false);
		obj_open_shelf_mid.SetActive (false);
		obj_open_shelf_down.SetActive (false);
		obj_shelf_root.SetActive (false);
	}
	public void OnKeyUse(){

	}
	/// <summary>
	/// Removes the orange from the inventory and shows it set on obj_kotatu; unlike the remote,
	/// this use cannot be undone.
	/// </summary>
	public void OnOrangeUse(){
		//kotatu ni dropwo saseru
		deleteItem ("item/orange");
		SoundControl.Instance.playSE ("s_set", false);
		obj_mikanSet.SetActive(true);
		isOrangeUsed = true;
	}
	public void OnRemoconUse(){
		//tv wo henkou
		SoundControl.Instance.playSE ("s_set", false);
		if (isRemoconUsed == false) {
			obj_tv.GetComponent<Image> ().sprite = imgTVon;
		} else {
			obj_tv.GetComponent<Image> ().sprite = imgTvOff;
		}
		isRemoconUsed = !isRemoconUsed;
	}

	/// <summary>
	/// Ignored until doKotatu has run. The first accepted tap shows the open door; the next stops
	/// sound effects and starts the clear coroutine.
	/// </summary>
	public void onTapDoor(){
		if (isKotatuChanged == true) {
			if (isDoorOpened == false) {
				SoundControl.Instance.playSE ("s_door_open",false);
				object_door.GetComponent<Image> ().sprite = image_door_open;
				isDoorOpened = true;
			} else {
				//next sene
				SoundControl.Instance.StopSE();
				StartCoroutine(clearManager.GetComponent<ClearManager> ().doClear (1, StageManager.Instance.StageNumber));
			}
		}
	}

	#region loaded item action
	/// <summary>
	/// Matches only on the dragged item's tag and the target's name; self and targetTag are not
	/// read, and unmatched pairs do nothing.
	/// </summary>
	public void ItemUseAction (string self, string target, string tag, string targetTag)
	{
		if (tag == "item/key" && target == "Image_door") {
		} else if (tag == "item/orange" && target == "obj_kotatu") {
			OnOrangeUse ();
		} else if (tag == "item/remocon2" && target == "obj_tv") {
			OnRemoconUse ();
		}
	}
	#endregion

	/// <summary>
	/// Ends a pickup: hides the popup, stores the tapped item, returns inventory icons to their
	/// places and lifts gameOverlap.
	/// </summary>
	public void onTapItemGetOk(){
		SoundControl.Instance.playSE ("s_OK",false);
		itemManager.hideItemPop ();
		addItem (itemManager.tappedItem);
		itemManager.ResetAllItemPos ();
		gameOverlap.SetActive (false);

	}

	/// <summary>
	/// Maps itemList indexes 0 to 4 onto item1 to item5. An ITEM_NONE entry hides an active slot,
	/// and a known item name sets the slot's sprite and tag; other names leave the slot unchanged.
	/// </summary>
	private void ResetItemList(){
		GameObject curItem = itemManager.item1;
		for(int i=0;i<itemManager.itemList.Count;i++){

			if(i == 0)
				curItem = itemManager.item1 ;
			if(i == 1)
				curItem = itemManager.item2;
			if(i == 2)
				curItem = itemManager.item3;
			if(i == 3)
				curItem = itemManager.item4;
			if(i == 4)
				curItem = itemManager.item5;

			if(curItem.activeSelf && itemManager.itemList[i] == "ITEM_NONE"){
				curItem.SetActive(false);
			}else if(itemManager.itemList[i] == "item/orange"){
				curItem.GetComponent<Image>().sprite = itemImgOrange;
				curItem.tag = "item/orange";
				curItem.SetActive(true);
			}else if(itemManager.itemList[i] == "item/remocon2"){
				curItem.GetComponent<Image>().sprite = itemImgRemocon;
				curItem.tag = "item/remocon2";
				curItem.SetActive(true);
			}
		}
	}
	/// <summary>
	/// Fills the first ITEM_NONE entry, skipping nulls, or appends when none is free. Example:
	/// ["item/orange", "ITEM_NONE"] plus "item/remocon2" writes index 1 instead of growing the
	/// list.
	/// </summary>
	private void addItem(string item){
		bool added = false;
		for(int i=0;i<itemManager.itemList.Count;i++){
			if(itemManager.itemList[i] != null){
				if(itemManager.itemList[i] == "ITEM_NONE"){
					itemManager.itemList[i] = item;
					added = true;
					break;
				}
			}
		}
		if(!added){
			itemManager.itemList.Add(item);
		}
		ResetItemList();
	}

	/// <summary>
	/// Replaces every matching entry with ITEM_NONE instead of removing it, so later items keep
	/// their indexes and slots.
	/// </summary>
	private void deleteItem(string item){
		for(int i=0;i<itemManager.itemList.Count;i++){
			if(item == itemManager.itemList[i]){
				itemManager.itemList[i] = "ITEM_NONE";
			}
		}
		ResetItemList();
	}

}
