using System;
using UnityEngine;

/// <summary>
/// Plays a character's animations on its Animator by their ECEAnimationName. A clip played once
/// tells its end through its animation event (IAnimationEventListner), which runs the finish
/// callback.
/// </summary>
public class CAnimatorController : CObjectBase, IAnimationEventListner
{
	private Animator _pAnimator;
	private Action _OnFinishAnimation;

	public void EventOnAwake()
	{
		GetComponent(out _pAnimator);
	}

	public void DoPlayAnimation(ECEAnimationName eAnimation, Action OnFinishAnimation)
	{
		_OnFinishAnimation = OnFinishAnimation;
		_pAnimator.Play(eAnimation.ToString_GarbageSafe(), 0, 0f);
	}

	public void DoPlayAnimation_Loop(ECEAnimationName eAnimation)
	{
		_OnFinishAnimation = null;
		_pAnimator.Play(eAnimation.ToString_GarbageSafe(), 0, 0f);
	}

	#region IAnimationEventListner
	public void EventAnimation(EAnimationEvent eMessage)
	{
		if (eMessage != EAnimationEvent.AnimationFinish || _OnFinishAnimation == null)
		{
			return;
		}

		Action OnFinish = _OnFinishAnimation;
		_OnFinishAnimation = null;
		OnFinish();
	}
	#endregion
}
