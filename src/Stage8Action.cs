/*
 * Drives one puzzle stage. Tap handlers open and close the sink and the two freezer compartments,
 * which reveal obj_nekocan, obj_nekojarasi and obj_onion until each is collected. A pickup shows a
 * popup through ItemManager, and onTapItemGetOk then writes the item into itemManager.itemList and
 * redraws the five slot objects. Dragged items reach ItemUseAction through the ActionManager,
 * which the component joins in OnEnable and leaves in OnDisable. Update polls snapScroll.hIndex,
 * so feeding the bowl takes effect only after the player scrolls away from page 1 and back: the
 * onion ends in a game over, while the can plus nekojarasi on the boss unlocks the door, which
 * opens on one tap and clears the stage on the next.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class Stage8Action : MonoBehaviour
{
	[SerializeField] GameObject object_door;
	[SerializeField] GameObject obj_boss;
	[SerializeField] GameObject obj_boss4;
	[SerializeField] GameObject obj_boss11;
	[SerializeField] GameObject obj_boss12;

	[SerializeField] GameObject obj_bowl;

	[SerializeField] GameObject obj_sink_open;
	[SerializeField] GameObject obj_sink_close;

	[SerializeField] GameObject obj_frz_up_open;
	[SerializeField] GameObject obj_frz_up_close;

	[SerializeField] GameObject obj_frz_down_open;
	[SerializeField] GameObject obj_frz_down_close;

	[SerializeField] GameObject obj_onion;
	[SerializeField] GameObject obj_nekocan;
	[SerializeField] GameObject obj_nekojarasi;
	[SerializeField] GameObject obj_cat_white;
	[SerializeField] GameObject obj_cat_mike;
	[SerializeField] GameObject obj_cats_onion;


	[SerializeField] GameObject obj_key;

	[SerializeField] Sprite image_door_open;
	[SerializeField] Sprite img_esa_onion;
	[SerializeField] Sprite img_esa_nekokan;
	[SerializeField] Sprite img_esa_cats;

	[SerializeField] Sprite itemImgOnion;
	[SerializeField] Sprite itemImgNekocan;
	[SerializeField] Sprite itemImgNekojarasi;

	bool isKeyDropToDoor = false;
	bool isSinkOpen = false;
	bool isFrzUpOpen = false;
	bool isFrzDownOpen = false;
	/// <summary>
	/// Set on pickup, so reopening a compartment no longer shows an item already taken.
	/// </summary>
	bool hasOnion = false;
	bool hasNekocan = false;
	bool hasNekojarasi = false;
	bool isUsedJarasi = false;
	bool isUseNekocan = false;
	bool isUseOnion = false;
	/// <summary>
	/// Armed while the player is off page 1 after feeding the bowl, and consumed on return.
	/// OnCheckOnion and OnCheckNekoCan share it, which works because the onion and the can exclude
	/// each other in the bowl.
	/// </summary>
	bool isScenChanged = false;
	/// <summary>
	/// OnCheckBoss has its own flag because OnCheckNekoCan runs first in the same frame and clears
	/// isScenChanged.
	/// </summary>
	bool isScenChanged2 = false;
	/// <summary>
	/// Only doBoss sets this; until then onTapDoor ignores taps.
	/// </summary>
	bool canTapDoor = false;
	bool isDoorOpened = false;
	bool hasKey = false;

	/// <summary>
	/// Shown while a pickup popup or an end sequence runs; onTapItemGetOk hides it again.
	/// </summary>
	[SerializeField] GameObject gameOverlap;
	[SerializeField] ItemManager itemManager;                   // アイテムマネージャー 
	[SerializeField] GameObject clearManager;                       // クリアマネージャー
	[SerializeField] GameObject gameOverManager;                    // ゲームオーヴァーマネージャー
	[SerializeField] SnapScrollRect snapScroll;
	
	// Use this for initialization
	public void Awake()
	{
		// StageManager存在しない場合（ゲームシーン以外から直接ゲームシーンに止められた場合）
		if (SingletonMonoBehaviour<StageManager>.Instance == null)
		{
			// Adds a StageManager when none exists, for scenes started directly; onTapDoor later
			// reads StageNumber through Instance.
			GameObject obj = new GameObject("StageManager");
			obj.AddComponent<StageManager>();
		}
	}

	void OnDisable(){
		GameObject manager = GameObject.FindGameObjectWithTag("Manager");
		if (manager != null) {
			// Removes the delegate added in OnEnable, so a disabled stage stops receiving item
			// drops; nothing happens when no object is tagged Manager.
			manager.GetComponent<ActionManager>().RemoveAction(ItemUseAction);
		}
	}

	void OnEnable(){

		GameObject manager = GameObject.FindGameObjectWithTag("Manager");
		if (manager != null) {
			manager.GetComponent<ActionManager>().AddAction(ItemUseAction);
		}

	}


	/// <summary>
	/// Tapping the boss at any time ends the stage: it swaps to obj_boss4 and starts the game-over
	/// coroutine with 1 and 1.0.
	/// </summary>
	public void onTapBoss(){
		gameOverlap.SetActive(true);
		SoundControl.Instance.playSE ("s_ex", false);
		obj_boss.SetActive (false);
		obj_boss4.SetActive (true);
		StartCoroutine(gameOverManager.GetComponent <GameOverManager> ().doGameOver  (1, 1.0f));
	}

	public void OnTapSink()
	{
		SoundControl.Instance.playSE ("s_open", false);
		// Each tap toggles the sink. On opening, its two items show only if not yet collected; on
		// closing, both are hidden whatever their state.
		if (!isSinkOpen)
		{
			obj_sink_close.SetActive(false);
			obj_sink_open.SetActive(true);
			isSinkOpen = true;
			obj_nekocan.SetActive(!hasNekocan);
			obj_nekojarasi.SetActive(!hasNekojarasi);
		}
		else
		{
			obj_sink_close.SetActive(true);
			obj_sink_open.SetActive(false);
			isSinkOpen = false;
			obj_nekocan.SetActive(false);
			obj_nekojarasi.SetActive(false);
		}
	}

	public void OnTapFrzUp()
	{
		SoundControl.Instance.playSE ("s_open", false);
		if (!isFrzUpOpen)
		{
			obj_frz_up_close.SetActive(false);
			obj_frz_up_open.SetActive(true);
			isFrzUpOpen = true;
		}
		else
		{
			obj_frz_up_close.SetActive(true);
			obj_frz_up_open.SetActive(false);
			isFrzUpOpen = false;
		}
	}

	public void OnTapFrzDown()
	{
		SoundControl.Instance.playSE ("s_open", false);
		if (!isFrzDownOpen)
		{
			obj_frz_down_close.SetActive(false);
			obj_frz_down_open.SetActive(true);
			isFrzDownOpen = true;
			obj_onion.SetActive(!hasOnion);
		}
		else
		{
			obj_frz_down_close.SetActive(true);
			obj_frz_down_open.SetActive(false);
			isFrzDownOpen = false;
			obj_onion.SetActive(false);
		}
	}

	public void OnTapOnion()
	{
		gameOverlap.SetActive(true);
		obj_onion.SetActive(false);
		hasOnion = true;
		SoundControl.Instance.playSE ("s_get", false);
		// The item is not put into itemList here; that happens in onTapItemGetOk once the popup is
		// confirmed.
		itemManager.OnTappedItem("item/onion");
		itemManager.getItemPopup ("m45_onion_pop");
	}

	public void OnTapNekocan()
	{
		gameOverlap.SetActive(true);
		obj_nekocan.SetActive(false);
		hasNekocan = true;
		SoundControl.Instance.playSE ("s_get", false);
		itemManager.OnTappedItem("item/nekocan");
		itemManager.getItemPopup ("m46_feed_pop");
	}

	public void OnTapNekojarasi()
	{
		gameOverlap.SetActive(true);
		obj_nekojarasi.SetActive(false);
		hasNekojarasi = true;
		SoundControl.Instance.playSE ("s_get", false);
		itemManager.OnTappedItem("item/nekojarasi");
		itemManager.getItemPopup ("m38_neko_pop");
	}

	/// <summary>
	/// This is the first of the two conditions OnCheckBoss waits for; the boss switches to
	/// obj_boss11 at once.
	/// </summary>
	void OnUseJarasi()
	{
		SoundControl.Instance.playSE ("s_set", false);
		deleteItem("item/nekojarasi");
		obj_boss.SetActive(false);
		obj_boss11.SetActive(true);
		isUsedJarasi = true;
	}

	void OnUseNekoCan()
	{
		// The bowl takes only one food. Once the onion is in, the can is refused, and OnUseOnion
		// makes the mirror check.
		if (isUseOnion) {
			return;
		}
		SoundControl.Instance.playSE ("s_set", false);
		deleteItem("item/nekocan");
		obj_bowl.GetComponent<Image>().sprite = img_esa_nekokan;
		obj_cat_mike.SetActive(false);
		obj_cat_white.SetActive(false);
		isUseNekocan = true;
	}

	/// <summary>
	/// Example: feeding on page 1 does nothing yet. A frame with hIndex 0 arms isScenChanged, and
	/// the next frame with hIndex 1 starts doNekoCan once and disarms the flag. Each later
	/// leave-and-return repeats this.
	/// </summary>
	void OnCheckNekoCan()
	{
		if (snapScroll.hIndex == 1 && isUseNekocan) {
			if (isScenChanged) {
				isScenChanged = false;
				StartCoroutine (doNekoCan ());
			} 
		} else if (isUseNekocan && snapScroll.hIndex != 1) {
			isScenChanged = true;
		}
	}

	IEnumerator doNekoCan()
	{
		obj_bowl.GetComponent<Image>().sprite = img_esa_cats;
		// Resizes the Image to the new sprite's own pixel size.
		obj_bowl.GetComponent <Image> ().SetNativeSize ();
		yield return null;
	}


	/// <summary>
	/// Needs both nekojarasi on the boss and the can in the bowl, then follows the same
	/// leave-and-return pattern as the bowl checks.
	/// </summary>
	void OnCheckBoss()
	{
		if (snapScroll.hIndex == 1 && isUsedJarasi && isUseNekocan) {
			if (isScenChanged2) {
				isScenChanged2 = false;
				StartCoroutine (doBoss ());
			} 
		} else if (isUseNekocan && isUsedJarasi && snapScroll.hIndex != 1) {
			isScenChanged2 = true;
		}
	}

	IEnumerator doBoss()
	{
		obj_boss.SetActive (false);
		obj_boss11.SetActive (false);
		obj_boss12.SetActive (true);
		canTapDoor = true;
		yield return null;
	}

	void OnUseOnion()
	{
		if (isUseNekocan) {
			return;
		}
		SoundControl.Instance.playSE ("s_set", false);
		deleteItem("item/onion");
		obj_bowl.GetComponent<Image>().sprite = img_esa_onion;
		obj_cat_mike.SetActive(false);
		obj_cat_white.SetActive(false);
		isUseOnion = true;
	}

	/// <summary>
	/// Same leave-and-return pattern as OnCheckNekoCan, but the return starts doGameOver3.
	/// </summary>
	void OnCheckOnion()
	{
		if (snapScroll.hIndex == 1 && isUseOnion) {
			if (isScenChanged) {
				isScenChanged = false;
				StartCoroutine(doGameOver3());
			} 
		} else if (isUseOnion && snapScroll.hIndex != 1) {
			isScenChanged = true;
		}
	}

	void Update () {
		OnCheckOnion ();
		OnCheckNekoCan ();
		OnCheckBoss ();
	}

	/// <summary>
	/// Shows the cats with the onion and waits one second, then swaps to obj_boss4 and starts the
	/// game-over coroutine with 3 and 1.0.
	/// </summary>
	IEnumerator doGameOver3()
	{
		gameOverlap.SetActive(true);
		obj_cats_onion.SetActive(true);

		yield return new WaitForSeconds (1.0f);
			
		SoundControl.Instance.playSE ("s_ex", false);
		obj_boss.SetActive (false);
		obj_boss11.SetActive (false);
		obj_boss4.SetActive (true);
		StartCoroutine(gameOverManager.GetComponent <GameOverManager> ().doGameOver  (3, 1.0f));
	}

	/// <summary>
	/// After doBoss, the first tap sets the open-door sprite and the second starts the clear
	/// coroutine with 1 and the current StageNumber.
	/// </summary>
	public void onTapDoor(){
		if (canTapDoor) {
			if (!isDoorOpened) {
				SoundControl.Instance.playSE ("s_door_open", false);
				object_door.GetComponent<Image>().sprite = image_door_open;
				isDoorOpened = true;
			}
			else
			{
				StartCoroutine(clearManager.GetComponent <ClearManager> ().doClear  (1, SingletonMonoBehaviour<StageManager>.Instance.StageNumber));
			}
		}
	}

	/// <summary>
	/// Routes a dropped item by its tag and the target's name. Any other pair, such as the can or
	/// the onion dropped on the boss, is ignored.
	/// </summary>
	public void ItemUseAction(string self, string target, string tag, string targetTag)
	{
		if (tag == "item/nekojarasi")
		{
			if (target == "obj_boss")
			{
				OnUseJarasi();
			}
		}
		else if (tag == "item/nekocan")
		{
			if (target == "obj_bowl") {
				OnUseNekoCan ();
			}
		}
		else if (tag == "item/onion")
		{
			if (target == "obj_bowl") {
				OnUseOnion ();
			}
		}
	}

	public void onTapItemGetOk()
	{
		SoundControl.Instance.playSE ("s_OK", false);
		itemManager.hideItemPop();
		addItem(itemManager.tappedItem);
		itemManager.ResetAllItemPos();
		gameOverlap.SetActive (false);
	}

	/// <summary>
	/// Maps list indices 0 to 4 onto item1 to item5. An ITEM_NONE entry hides its slot, a known tag
	/// sets the slot's sprite and tag and shows it, and any other string leaves the slot unchanged.
	/// </summary>
	void ResetItemList(){
		GameObject item = itemManager.item1;
		for(int i=0;i<itemManager.itemList.Count;i++){
			if (i == 0) {
				item = itemManager.item1;
			}
			if (i == 1) {
				item = itemManager.item2;
			}
			if (i == 2) {
				item = itemManager.item3;
			}
			if (i == 3) {
				item = itemManager.item4;
			}
			if (i == 4) {
				item = itemManager.item5;
			}
			if(item.activeSelf && itemManager.itemList[i]=="ITEM_NONE"){
				item.SetActive(false);
			}else if(itemManager.itemList[i] == "item/onion"){
				item.GetComponent<Image>().sprite = itemImgOnion;
				item.tag = "item/onion";
				item.SetActive(true);
			}else if(itemManager.itemList[i] == "item/nekocan"){
				item.GetComponent<Image>().sprite = itemImgNekocan;
				item.tag = "item/nekocan";
				item.SetActive(true);
			}else if(itemManager.itemList[i] == "item/nekojarasi"){
				item.GetComponent<Image>().sprite = itemImgNekojarasi;
				item.tag = "item/nekojarasi";
				item.SetActive(true);
			}
		}
	}

	/// <summary>
	/// Fills the first ITEM_NONE entry, or else appends. Example: [onion, ITEM_NONE] plus nekocan
	/// gives [onion, nekocan], and [onion] plus nekocan gives the same list by appending.
	/// </summary>
	private void addItem(string item){
		var added = false;
		for(int i=0;i<itemManager.itemList.Count;i++){
			if(itemManager.itemList[i]!=null && itemManager.itemList[i]=="ITEM_NONE"){
				itemManager.itemList[i]=item;
				added = true;
				break;
			}
		}
		if(!added){
			itemManager.itemList.Add(item);
		}
		ResetItemList();
	}

	/// <summary>
	/// Replaces every matching entry with ITEM_NONE instead of removing it, so other items keep
	/// their indices and slots, and addItem reuses the gap.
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
