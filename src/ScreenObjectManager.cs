/*
 * Hides its own GameObject by deactivating it, without destroying it.
 */
using UnityEngine;

public class ScreenObjectManager : MonoBehaviour {

	public ScreenObjectManager()
	{
	}

    public void deleteObject()
    {
        gameObject.SetActive(false);
    }

}
