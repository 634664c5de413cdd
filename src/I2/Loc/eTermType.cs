/*
 * Nine term kinds, Text through Object, numbered 0 to 8 in declaration order.
 */
using System;
using UnityEngine;

namespace I2.Loc
{
	public enum eTermType { Text, Font, Texture, AudioClip, GameObject, Sprite, Material, Child, Object }
}
