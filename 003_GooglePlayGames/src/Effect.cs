using UnityEngine;

/// <summary>
/// A pooled effect object: its EffectScript row says where it shows and how long it lives.
/// </summary>
public class Effect : MonoBehaviour
{
	public int scriptIndex;
	EffectScript script;

	public void SetScript()
	{
		script = ScriptMgr.Instance.GetEffect(scriptIndex);
	}

	/// <summary>
	/// Shows the effect on target (or at the row's own position without one): attached effects
	/// follow it, the others stay where it was. An infinite effect stays until released.
	/// </summary>
	public void Play(Transform target)
	{
		if (target != null && script.isAttach)
		{
			transform.SetParent(target, false);
			transform.localPosition = script.position;
		}
		else if (target != null && !script.isScriptPosition)
		{
			transform.position = target.position + script.position;
		}
		else
		{
			transform.position = script.position;
		}

		if (target != null && script.isOwnerRot)
		{
			transform.localRotation = target.localRotation;
		}

		if (!script.isInfinite)
		{
			Invoke("Release", script.life);
		}
	}

	public void Release()
	{
		CancelInvoke();
		EffectMgr.Instance.Release(this);
	}
}
