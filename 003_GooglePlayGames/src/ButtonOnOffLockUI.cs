/*
 * Base gate whose IsValid always allows; subclasses override it to refuse.
 */
using UnityEngine;

public class ButtonOnOffLockUI : MonoBehaviour {
	public virtual bool IsValid() { return true; }
}
