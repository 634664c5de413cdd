using UnityEngine;

namespace Lean.Touch
{
	// This interface makes it so you can drop stuff into another object. Example interactions could include putting an object in a chest, dropping a card on the ground, or throwing pebbles in water.
	public interface IDroppable
	{
		/// <summary>
		/// Called on the target object with the object that was dropped and the finger that
		/// released it.
		/// </summary>
		void OnDrop(GameObject droppedGameObject, LeanFinger finger);
	}
}
