/*
 * Receiver interface with one callback taking an EAnimationEvent value.
 */
using UnityEngine;

public interface IAnimationEventListner
{
	void EventAnimation(EAnimationEvent eMessage);
}
