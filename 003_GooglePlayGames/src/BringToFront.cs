/*
 * Moves this object last among its siblings each time it is enabled.
 */
using UnityEngine;

public class BringToFront :  MonoBehaviour {

	void OnEnable()
	{
		// The last sibling draws on top in a Unity UI canvas.
		transform.SetAsLastSibling();
	}

}
