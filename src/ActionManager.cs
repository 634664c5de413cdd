/*
 * Forwards each inventory-slot drop to every registered handler, in registration order, passing
 * the names and tags of the slot and its target.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// アイテムのドロップを、登録された各ステージのアクションに渡す。
/// </summary>
public class ActionManager : MonoBehaviour {

	public delegate void ItemDropAction (string self, string target, string tag, string targetTag);

	// Awake より前に登録されることがあるので、ここで作っておく
	private List<ItemDropAction> actions = new List<ItemDropAction> ();

	public void AddAction (ItemDropAction action) {
		actions.Add (action);
	}

	public void RemoveAction (ItemDropAction action) {
		actions.Remove (action);
	}

	// アイテム欄のスロットがオブジェクトにドロップされた
	public void OnItemDrop (GameObject item, GameObject target) {
		// A copy is walked so handlers can remove themselves mid-drop without breaking the loop.
		foreach (ItemDropAction action in actions.ToArray ()) {
			action (item.name, target.name, item.tag, target.tag);
		}
	}
}
