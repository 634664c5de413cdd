/*
 * Drives a stage with the same compartment, pickup and inventory pattern: the upper freezer
 * reveals obj_zura and the lower one obj_drink until each is collected. Dropping item/zura on
 * obj_doll plays a timed sequence that ends by revealing obj_key. Dropping the key on Image_door
 * opens the door, and a door tap then clears the stage. Tapping the boss or the flower starts a
 * game over instead. Item drops arrive through ItemUseAction, which is registered with the
 * ActionManager while the component is enabled.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class Stage9Action : MonoBehaviour
{
	[SerializeField] GameObject object_door;
	[SerializeField] GameObject obj_boss;
	[SerializeField] GameObject obj_doll_zura;
	[SerializeField] GameObject obj_boss10;


	[SerializeField] GameObject obj_sink_open;
	[SerializeField] GameObject obj_sink_close;

	[SerializeField] GameObject obj_frz_up_open;
	[SerializeField] GameObject obj_frz_up_close;

	[SerializeField] GameObject obj_frz_down_open;
	[SerializeField] GameObject obj_frz_down_close;

	[SerializeField] GameObject obj_zura;
	[SerializeField] GameObject obj_drink;

	[SerializeField] GameObject obj_anim3;
	[SerializeField] GameObject obj_anim4;
	[SerializeField] GameObject obj_dummy_anim3;

	[SerializeField] GameObject obj_key;

	[SerializeField] Sprite image_door_open;

	[SerializeField] Sprite img_boss2;

	[SerializeField] Sprite itemImgZura;
	[SerializeField] Sprite itemImgDrink;
	[SerializeField] Sprite itemImgKey;


	/// <summary>
	/// Only OnKeyUse sets this, and onTapDoor clears the stage only once it is true.
	/// </summary>
	bool isKeyDropToDoor = false;
	bool isSinkOpen = false;
	bool isFrzUpOpen = false;
	bool isFrzDownOpen = false;
	/// <summary>
	/// Once set, reopening the upper freezer no longer shows obj_zura.
	/// </summary>
	bool hasZura = false;
	bool hasDrink = false;
	bool canTapDoor = false;
	bool isDoorOpened = false;
	bool hasKey = false;

	[SerializeField] GameObject gameOverlap;
	[SerializeField] ItemManager itemManager;                   // アイテムマネージャー 
	[SerializeField] GameObject clearManager;                       // クリアマネージャー
	[SerializeField] GameObject gameOverManager;                    // ゲームオーヴァーマネージャー
	[SerializeField] SnapScrollRect snapScroll;

	[SerializeField]Image imgAnim4;
	/// <summary>
	/// Told about the drink only after its pickup popup is confirmed.
	/// </summary>
	[SerializeField]DrinkManager drinkManager;

	// Use this for initialization
	public void Awake()
	{
		// StageManager存在しない場合（ゲームシーン以外から直接ゲームシーンに止められた場合）
		if (SingletonMonoBehaviour<StageManager>.Instance == null)
		{
			GameObject obj = new GameObject("StageManager");
			obj.AddComponent<StageManager>();
		}
	}

	void OnDisable(){
		GameObject manager = GameObject.FindGameObjectWithTag("Manager");
		if (manager != null) {
			// Undoes the registration made in OnEnable, so drops stop reaching a disabled stage.
			manager.GetComponent<ActionManager>().RemoveAction(ItemUseAction);
		}
	}

	void OnEnable(){

		GameObject manager = GameObject.FindGameObjectWithTag("Manager");
		if (manager != null) {
			manager.GetComponent<ActionManager>().AddAction(ItemUseAction);
		}

	}


	public void onTapBoss(){
		gameOverlap.SetActive(true);
		SoundControl.Instance.playSE ("s_ex", false);
		// The boss keeps its object and only changes to img_boss2 before the game-over coroutine
		// starts with 1 and 1.0.
		obj_boss.GetComponent<Image>().sprite = img_boss2;
		StartCoroutine(gameOverManager.GetComponent <GameOverManager> ().doGameOver  (1, 1.0f));
	}

	public void OnTapSink()
	{
		SoundControl.Instance.playSE ("s_open", false);
		if (!isSinkOpen)
		{
			obj_sink_close.SetActive(false);
			obj_sink_open.SetActive(true);
			isSinkOpen = true;
		}
		else
		{
			obj_sink_close.SetActive(true);
			obj_sink_open.SetActive(false);
			isSinkOpen = false;
		}
	}

	public void OnTapFrzUp()
	{
		SoundControl.Instance.playSE ("s_open", false);
		if (!isFrzUpOpen)
		{
			obj_frz_up_close.SetActive(false);
			obj_frz_up_open.SetActive(true);
			// obj_zura appears only while it has not been collected; closing the freezer hides it
			// regardless.
			obj_zura.SetActive(!hasZura);
			isFrzUpOpen = true;
		}
		else
		{
			obj_frz_up_close.SetActive(true);
			obj_frz_up_open.SetActive(false);
			obj_zura.SetActive(false);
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
			obj_drink.SetActive(!hasDrink);
		}
		else
		{
			obj_frz_down_close.SetActive(true);
			obj_frz_down_open.SetActive(false);
			isFrzDownOpen = false;
			obj_drink.SetActive(false);
		}
	}

	public void OnTapZura()
	{
		gameOverlap.SetActive(true);
		obj_zura.SetActive(false);
		hasZura = true;
		SoundControl.Instance.playSE ("s_get", false);
		itemManager.OnTappedItem("item/zura");
		itemManager.getItemPopup ("m28_hairpiece_pop");
	}

	public void OnTapKey()
	{
		gameOverlap.SetActive(true);
		obj_key.SetActive(false);
		hasZura = true;
		SoundControl.Instance.playSE ("s_get", false);
		itemManager.OnTappedItem("item/key");
		itemManager.getItemPopup ("m05_key_pop");
	}

	/// <summary>
	/// Unlike the other pickups, this does not show gameOverlap, though onTapItemGetOk still hides
	/// it.
	/// </summary>
	public void OnTapDrink()
	{
		obj_drink.SetActive(false);
		hasDrink = true;
		SoundControl.Instance.playSE ("s_get", false);
		itemManager.OnTappedItem("item/drink");
		itemManager.getItemPopup ("m15_drink_pop");
	}

	/// <summary>
	/// gameOverlap stays on for the whole doAnim3 sequence, which turns it off at its end.
	/// </summary>
	void OnUseZura()
	{
		gameOverlap.SetActive(true);
		SoundControl.Instance.playSE ("s_set", false);
		deleteItem("item/zura");
		StartCoroutine(doAnim3());
	}

	IEnumerator doGameOver3()
	{
		gameOverlap.SetActive(true);
		yield return new WaitForSeconds (1.0f);
		SoundControl.Instance.playSE ("s_ex", false);
		obj_boss.SetActive (false);
		StartCoroutine(gameOverManager.GetComponent <GameOverManager> ().doGameOver  (3, 1.0f));
	}

	/// <summary>
	/// Timeline from the drop: obj_boss10 shows for 0.5 s, then obj_anim3 plays for 6.25 s and
	/// snaps to obj_dummy_anim3's position. 0.2 s later, about 6.95 s in, obj_key appears and the
	/// boss is hidden.
	/// </summary>
	IEnumerator doAnim3()
	{
		obj_doll_zura.SetActive (true);
		obj_boss10.SetActive (true);
		yield return new WaitForSeconds (0.5f);
		obj_boss10.SetActive (false);
		obj_anim3.SetActive(true);
		StartCoroutine(obj_anim3.GetComponent<SpriteAnimation>().StartAnimation());
		yield return new WaitForSeconds (6.25f);
		// Zero-duration tweens move obj_anim3 at once to the dummy's local coordinates.
		LeanTween.moveLocalY(obj_anim3, obj_dummy_anim3.transform.localPosition.y, 0f);
		LeanTween.moveLocalX(obj_anim3, obj_dummy_anim3.transform.localPosition.x, 0f);
		SoundControl.Instance.playSE ("s_a03_04", false);
		yield return new WaitForSeconds (0.2f);
		obj_key.SetActive (true);
		obj_boss.SetActive (false);
		gameOverlap.SetActive (false);
	}

	/// <summary>
	/// Runs after animation has been applied each frame, so the child Image is resized to its
	/// current sprite while obj_anim4 is active.
	/// </summary>
	void LateUpdate () {
		if (obj_anim4.activeSelf) {
			obj_anim4.GetComponentInChildren<Image>().SetNativeSize ();
		}
	}
	/// <summary>
	/// Plays the obj_anim4 animation and queues a sound 5.5 s later. It also starts the game-over
	/// coroutine with 4 and 6.0.
	/// </summary>
	public void OnTapFlower()
	{
		gameOverlap.SetActive(true);
		obj_anim4.SetActive (true);
		obj_anim4.GetComponentInChildren<Animator>().enabled = true;
		StartCoroutine(SoundControl.Instance.playDelayedSE("s_a03_04", 5.5f));
		StartCoroutine(gameOverManager.GetComponent <GameOverManager> ().doGameOver  (4, 6.0f));
	}

	/// <summary>
	/// The door sprite changes as soon as the key is dropped; the stage clears only on a later
	/// onTapDoor.
	/// </summary>
	public void OnKeyUse()
	{
		SoundControl.Instance.playSE ("s_door_open", false);
		object_door.GetComponent<Image>().sprite = image_door_open;
		deleteItem("item/key");
		isKeyDropToDoor = true;
	}



	/// <summary>
	/// Before the key is used, taps only play the locked sound.
	/// </summary>
	public void onTapDoor(){
		if (!isKeyDropToDoor)
		{
			SoundControl.Instance.playSE ("s_dont_open", false);
		}
		else
		{
			StartCoroutine(clearManager.GetComponent <ClearManager> ().doClear  (1, SingletonMonoBehaviour<StageManager>.Instance.StageNumber));
		}
	}

	/// <summary>
	/// Only item/zura on obj_doll and item/key on Image_door do anything; item/drink has no drop
	/// target here.
	/// </summary>
	public void ItemUseAction(string self, string target, string tag, string targetTag)
	{
		if (tag == "item/zura")
		{
			if (target == "obj_doll")
			{
				OnUseZura();
			}
		}
		else if (tag == "item/key")
		{
			if (target == "Image_door")
			{
				OnKeyUse();
			}
		}
	}

	/// <summary>
	/// tappedItem is read after addItem, so the drink notice comes after the drink enters itemList.
	/// </summary>
	public void onTapItemGetOk()
	{
		SoundControl.Instance.playSE ("s_OK", false);
		itemManager.hideItemPop();
		addItem(itemManager.tappedItem);
		itemManager.ResetAllItemPos();
		gameOverlap.SetActive (false);
		if (itemManager.tappedItem == "item/drink") {
			drinkManager.OnGetDrink ();
		}
	}

	/// <summary>
	/// Indices 0 to 4 map to item1 to item5. ITEM_NONE hides a slot, these three tags set its
	/// sprite and tag, and other strings leave it unchanged.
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
			}else if(itemManager.itemList[i] == "item/zura"){
				item.GetComponent<Image>().sprite = itemImgZura;
				item.tag = "item/zura";
				item.SetActive(true);
			}else if(itemManager.itemList[i] == "item/drink"){
				item.GetComponent<Image>().sprite = itemImgDrink;
				item.tag = "item/drink";
				item.SetActive(true);
			}else if(itemManager.itemList[i] == "item/key"){
				item.GetComponent<Image>().sprite = itemImgKey;
				item.tag = "item/key";
				item.SetActive(true);
			}
		}
	}

	/// <summary>
	/// Reuses the first ITEM_NONE entry before appending, so the next pickup fills the slot freed
	/// by the used key.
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
	/// Marks matches as ITEM_NONE rather than removing them, so every other item keeps its index.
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
