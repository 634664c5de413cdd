/*
 * Drives another stage from tap handlers and item drops. Pickups show a popup, and onTapItemGetOk
 * stores the item in itemList and redraws the slots. ItemUseAction applies a dropped item by its
 * tag and the target's name. Clearing follows this chain: the hero glasses on obj_saenaiman bring
 * up obj_hero, and the hero taken as an item and dropped on obj_kaiju releases the key. The key on
 * the door then lets a final tap clear the stage. Opening locker 1, using the spoon or tapping the
 * kaiju directly each end in game over, and coroutines keep gameOverlap on while timed animations
 * play.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class Stage17Action : MonoBehaviour {

	[SerializeField]
	private GameObject object_door;

	[SerializeField]
	private GameObject obj_locker1,
	obj_locker2,
	obj_boss32,
	obj_saenai,
	obj_saenai2,
	obj_saenai3,
	obj_saenai4,
	obj_saenai41,
	obj_saenai5,
	obj_hero,
	obj_kaijyu,
	obj_kaijyu2,
	obj_kaijyu3,
	obj_anim8,
	anim8_hero,
	anim8_kaiju,
	obj_kaiju_img,
	obj_key,
	obj_key_target,
	obj_spoon,
	obj_heroglass;

	[SerializeField]
	private Sprite image_door_open,
	image_locker_open,
	image_locker_close,
	itemImgKey,
	itemImgSpoon,
	itemImgHeroGlass,
	itemImgHero,
	img_fire1,
	img_fire2;

	/// <summary>
	/// Set by OnKeyUse; decides whether onTapLockedDoor plays the locked sound or starts the clear.
	/// </summary>
	private bool isKeyDropToDoor;
	private bool isLocker1Opened;
	private bool isLocker2Opened;
	private bool hasNet;
	/// <summary>
	/// Set at the end of doChangeHero so that reopening locker 2 no longer shows obj_saenai.
	/// </summary>
	private bool isSaenaiChanged;
	private bool isSceneChanged;
	private bool canTapDoor;
	private bool isDoorOpened;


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
	/// Ensures a StageManager exists before onTapLockedDoor reads its StageNumber.
	/// </summary>
	public void Awake(){
		if (SingletonMonoBehaviour<StageManager>.Instance == null) {
			GameObject obj = new GameObject("StageManager");
			obj.AddComponent<StageManager>();
		}
	}

	void OnDisable ()
	{
		GameObject manager = GameObject.FindGameObjectWithTag ("Manager");
		if (manager != null) {
			manager.GetComponent<ActionManager> ().RemoveAction (ItemUseAction);
		}
	}

	/// <summary>
	/// Adds ItemUseAction to the ActionManager on the object tagged Manager; OnDisable removes it
	/// again, and without such an object no drops are handled.
	/// </summary>
	void OnEnable ()
	{
		GameObject manager = GameObject.FindGameObjectWithTag ("Manager");

		if (manager != null) {
			manager.GetComponent<ActionManager> ().AddAction (ItemUseAction);
		}
	}
	/// <summary>
	/// Pickup only: the spoon reaches itemList when onTapItemGetOk adds itemManager.tappedItem.
	/// </summary>
	public void OnTapSpoon(){
		gameOverlap.SetActive (true);
		SoundControl.Instance.playSE ("s_get", false);
		obj_spoon.SetActive (false);
		itemManager.OnTappedItem ("item/spoon");
		itemManager.getItemPopup ("m97_spoon_pop");
	}
	public void OnTapHeroglass(){
		gameOverlap.SetActive (true);
		SoundControl.Instance.playSE ("s_get", false);
		obj_heroglass.SetActive (false);
		itemManager.OnTappedItem ("item/heroglass");
		itemManager.getItemPopup ("m98_glasses_pop");
	}
	/// <summary>
	/// Opening locker 1 shows obj_boss32, plays the explosion sound 0.2 seconds later and starts
	/// game over. Locker 2 toggles its sprite and shows obj_saenai only while isSaenaiChanged is
	/// false. Closing it always hides obj_saenai.
	/// </summary>
	public void OnTapLocker(int id){
		SoundControl.Instance.playSE ("s_locker",false);
		if (id == 0) {
			if (isLocker1Opened == false) {
				gameOverlap.SetActive (true);
				obj_locker1.GetComponent<Image> ().sprite = image_locker_open;
				SoundControl.Instance.playSE ("s_locker",false);
				StartCoroutine (SoundControl.Instance.playDelayedSE ("s_ex", 0.2f));
				isLocker1Opened = true;
				obj_boss32.SetActive (true);
				StartCoroutine(gameOverManager.GetComponent<GameOverManager>().doGameOver(1,1.0f));

			} else {
				obj_locker1.GetComponent<Image> ().sprite = image_locker_close;
				isLocker1Opened = false;
			}
		} else if (id == 1) {
			if (isLocker2Opened == false) {
				obj_locker2.GetComponent<Image> ().sprite = image_locker_open;
				isLocker2Opened = true;
				obj_saenai.SetActive (!isSaenaiChanged);
			} else {
				obj_locker2.GetComponent<Image> ().sprite = image_locker_close;
				isLocker2Opened = false;
				obj_saenai.SetActive (false);
			}
		}
	}
	/// <summary>
	/// Plays the locked sound until OnKeyUse has set isKeyDropToDoor; after that each tap starts
	/// the clear coroutine.
	/// </summary>
	public void onTapLockedDoor(){
		if (isKeyDropToDoor == false) {
			SoundControl.Instance.playSE ("s_dont_open",false);
		} else {
			StartCoroutine(clearManager.GetComponent<ClearManager>().doClear(8, StageManager.Instance.StageNumber));
		}
	}

	public void OnUseSpoon(){
		gameOverlap.SetActive (true);
		SoundControl.Instance.playSE ("s_ex", false);
		deleteItem ("item/spoon");
		StartCoroutine (doSpoon ());
	}

	/// <summary>
	/// Swaps obj_saenai for obj_saenai2, then after one second for obj_saenai3, then starts game
	/// over; gameOverlap stays on from OnUseSpoon.
	/// </summary>
	IEnumerator doSpoon(){
		obj_saenai.SetActive (false);
		obj_saenai2.SetActive (true);
		yield return new WaitForSeconds (1.0f);
		obj_saenai2.SetActive (false);
		obj_saenai3.SetActive (true);
		StartCoroutine(gameOverManager.GetComponent<GameOverManager>().doGameOver(6,1.0f));
	}
	public void OnUseGlass(){
		gameOverlap.SetActive (true);
		StartCoroutine(doChangeHero());
	}

	/// <summary>
	/// Timeline: 1 s on obj_saenai4 and 1 s on obj_saenai41, then four rounds of 0.2 s hero and 0.2
	/// s obj_saenai5 (1.6 s), so about 3.6 s pass before the transform sound. The glasses are
	/// removed at the start, but obj_hero stays shown, isSaenaiChanged is set and gameOverlap lifts
	/// only at the end.
	/// </summary>
	IEnumerator doChangeHero(){
		SoundControl.Instance.playSE ("s_set", false);
		deleteItem ("item/heroglass");
		obj_saenai.SetActive (false);
		obj_saenai4.SetActive (true);
		yield return new WaitForSeconds (1.0f);
		obj_saenai4.SetActive (false);
		obj_saenai41.SetActive (true);
		yield return new WaitForSeconds(1.0f);
		obj_saenai41.SetActive (false);
		obj_saenai5.SetActive (true);
		for(int i=0;i<4;i++){
			yield return new WaitForSeconds (0.2f);
			obj_saenai5.SetActive (false);
			obj_hero.SetActive (true);
			yield return new WaitForSeconds (0.2f);
			obj_saenai5.SetActive (true);
			obj_hero.SetActive (false);

		}
		SoundControl.Instance.playSE ("s_transform", false);
		obj_saenai5.SetActive (false);
		obj_hero.SetActive (true);
		isSaenaiChanged = true;
		gameOverlap.SetActive (false);
	}

	/// <summary>
	/// Turns the visible hero into the item/hero inventory entry, which ItemUseAction accepts on
	/// the obj_kaiju target.
	/// </summary>
	public void OnTapHero(){
		gameOverlap.SetActive (true);
		SoundControl.Instance.playSE ("s_get", false);
		obj_hero.SetActive (false);
		itemManager.OnTappedItem ("item/hero");
		itemManager.getItemPopup ("c50_hero_pop"); 
	}

	public void OnTapKey(){
		gameOverlap.SetActive (true);
		SoundControl.Instance.playSE ("s_get", false);
		obj_key.SetActive (false);
		itemManager.OnTappedItem ("item/key");
		itemManager.getItemPopup ("m05_key_pop");
	}

	#region loaded item action
	/// <summary>
	/// Both the spoon and the glasses target obj_saenaiman with opposite outcomes; self and
	/// targetTag are not read, and unmatched pairs are ignored.
	/// </summary>
	public void ItemUseAction (string self, string target, string tag, string targetTag)
	{
		if (tag == "item/key" && target == "Image_door") {
			OnKeyUse ();
		} else if (tag == "item/spoon" && target == "obj_saenaiman") {
			OnUseSpoon ();
		} else if (tag == "item/heroglass" && target == "obj_saenaiman") {
			OnUseGlass ();
		} else if (tag == "item/hero" && target == "obj_kaiju") {
			OnUseHero ();
		}
	}
	#endregion


	/// <summary>
	/// Shows the open door and removes the key at once, but the clear waits for the next tap
	/// through onTapLockedDoor.
	/// </summary>
	public void OnKeyUse(){
		SoundControl.Instance.playSE ("s_door_open", false);
		object_door.GetComponent<Image> ().sprite = image_door_open;
		deleteItem ("item/key");
		isKeyDropToDoor = true;
	}
	public void OnUseHero(){
		gameOverlap.SetActive (true);
		deleteItem ("item/hero");
		StartCoroutine (doAnim8 ());
	}

	/// <summary>
	/// The waits add up to about 4.02 s (0.7 + 0.02 + 0.68 + 0.7 + 0.02 + 0.9 + 1.0) and space out
	/// the sound cues. Making obj_kaiju_img the last sibling draws it over the other UI children
	/// before the key drops.
	/// </summary>
	IEnumerator doAnim8(){
		obj_kaijyu.SetActive (false);
		obj_anim8.SetActive (true);
		SoundControl.Instance.playSE ("s_hero", false);
		yield return new WaitForSeconds (0.7f);
		SoundControl.Instance.playSE ("s_punch", false);
		yield return new WaitForSeconds (0.02f);
		SoundControl.Instance.playSE ("s_kaijyu", false);
		yield return new WaitForSeconds (0.68f);
		SoundControl.Instance.playSE ("s_KaijyuBeam", false);
		yield return new WaitForSeconds (0.7f);
		SoundControl.Instance.playSE ("s_beam", false);
		yield return new WaitForSeconds (0.02f);
		SoundControl.Instance.playSE ("s_kaijyu", false);
		yield return new WaitForSeconds (0.9000001f);
		obj_kaiju_img.transform.SetAsLastSibling ();
		yield return new WaitForSeconds (1.0f);
		obj_key.SetActive (true);
		SoundControl.Instance.playSE ("s_KeyDrop", false);

		// Tweens the key's local y to obj_key_target's over 0.3 s; gameOverlap lifts only in the
		// completion callback, so the overlay stays on until the key lands.
		LeanTween.moveLocalY(obj_key,obj_key_target.transform.localPosition.y,0.3f)
			.setOnComplete(()=>{
			gameOverlap.SetActive (false);
		});
	}
	public void OnTapKaiju(){
		gameOverlap.SetActive (true);
		StartCoroutine (doKaijyuTap ());
	}

	/// <summary>
	/// Tapping the kaiju instead of using the hero shows obj_kaijyu2, then after one second
	/// obj_kaijyu3 with the fire sound, then game over.
	/// </summary>
	IEnumerator doKaijyuTap(){
		SoundControl.Instance.playSE ("s_kaijyu", false);
		obj_kaijyu.SetActive (false);
		obj_kaijyu2.SetActive (true);
		yield return new WaitForSeconds (1.0f);
		obj_kaijyu2.SetActive (false);
		obj_kaijyu3.SetActive (true);
		SoundControl.Instance.playSE ("s_KaijyuFire", false);
		StartCoroutine(gameOverManager.GetComponent<GameOverManager>().doGameOver(7,1.0f));
	}

	/// <summary>
	/// Ends a pickup: hides the popup, stores the tapped item, returns icons to their places and
	/// lifts gameOverlap.
	/// </summary>
	public void onTapItemGetOk(){

		SoundControl.Instance.playSE ("s_OK",false);
		itemManager.hideItemPop ();
		addItem (itemManager.tappedItem);
		itemManager.ResetAllItemPos ();
		gameOverlap.SetActive (false);
	}

	/// <summary>
	/// Maps itemList indexes 0 to 4 onto item1 to item5. ITEM_NONE hides an active slot, while key,
	/// spoon, heroglass and hero entries set the matching sprite and tag. Unknown names leave the
	/// slot unchanged.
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
			}else if(itemManager.itemList[i] == "item/key"){
				curItem.GetComponent<Image>().sprite = itemImgKey;
				curItem.tag = "item/key";
				curItem.SetActive(true);
			}else if(itemManager.itemList[i] == "item/spoon"){
				curItem.GetComponent<Image>().sprite = itemImgSpoon;
				curItem.tag = "item/spoon";
				curItem.SetActive(true);
			}else if(itemManager.itemList[i] == "item/heroglass"){
				curItem.GetComponent<Image>().sprite = itemImgHeroGlass;
				curItem.tag = "item/heroglass";
				curItem.SetActive(true);
			}else if(itemManager.itemList[i] == "item/hero"){
				curItem.GetComponent<Image>().sprite = itemImgHero;
				curItem.tag = "item/hero";
				curItem.SetActive(true);
			}
				
		}
	}
	/// <summary>
	/// Reuses the first ITEM_NONE entry, ignoring nulls, or else appends. Example: after deleteItem
	/// turns ["item/spoon", "item/heroglass"] into ["ITEM_NONE", "item/heroglass"], picking up the
	/// hero writes index 0.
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
	/// Blanks every matching entry to ITEM_NONE so the list length and the other slots stay fixed,
	/// then redraws.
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
