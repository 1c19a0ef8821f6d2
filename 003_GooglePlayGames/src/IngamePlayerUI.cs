using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One side's panel in a fight: its hp bar and the buffs on it, each shown with its icon and a
/// countdown.
/// </summary>
public class IngamePlayerUI : MonoBehaviour
{
	public FollowHpUI hp;
	public BuffTimer[] buffs = new BuffTimer[6];

	/// <summary>
	/// The buff index each slot shows.
	/// </summary>
	int[] buffIndex = new int[6];

	public void SetHp(float curr, float max)
	{
		hp.Set(curr, max);
	}

	public void SetRate(float rate, int curr)
	{
		hp.SetRate(rate, curr);
	}

	/// <summary>
	/// Shows the buff in a free slot; a buff already shown starts its countdown again.
	/// </summary>
	public void ActiveBuff(BuffScript script)
	{
		int slot = FindSlot(script.index);
		if (slot == -1)
		{
			slot = System.Array.FindIndex(buffs, b => !b.gameObject.activeSelf);
		}
		if (slot == -1)
		{
			return;
		}

		BuffTimer timer = buffs[slot];
		buffIndex[slot] = script.index;
		timer.gameObject.SetActive(true);
		timer.GetComponent<Image>().sprite = ScriptMgr.Instance.GetSprite(script.image);
		timer.StopAllCoroutines();
		timer.Active(script.time);
	}

	public void ResetTimeBuff(BuffScript script)
	{
		int slot = FindSlot(script.index);
		if (slot == -1)
		{
			return;
		}

		buffs[slot].StopAllCoroutines();
		buffs[slot].Active(script.time);
	}

	int FindSlot(int index)
	{
		for (int i = 0; i < buffs.Length; i++)
		{
			if (buffs[i].gameObject.activeSelf && buffIndex[i] == index)
			{
				return i;
			}
		}
		return -1;
	}

	/// <summary>
	/// A new round shows no buffs.
	/// </summary>
	public void Next()
	{
		for (int i = 0; i < buffs.Length; i++)
		{
			buffs[i].StopAllCoroutines();
			buffs[i].gameObject.SetActive(false);
		}
	}
}
