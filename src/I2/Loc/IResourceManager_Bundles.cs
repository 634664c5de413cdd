/*
 * Contract for loading a Unity object of a given type from a bundle path.
 */
using UnityEngine;
using System;

namespace I2.Loc
{
	public interface IResourceManager_Bundles
	{
        UnityEngine.Object LoadFromBundle(string path, System.Type assetType);
	}
}
