/*
 * Enemy-side character that faces left, registers with the game manager, targets the player list
 * and loads its script by selected stage and its own index. Its buff launches apply the buff to
 * every living member of the chosen team. On death it enters the dead state, notifies the manager
 * and schedules DieToIdleAni a second later.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Npc : BaseCharacter
{
	public Npc()
	{
	}

	protected override void Awake()
	{
		base.Awake();
		this.viewDir = Vector3.left;
		this.charType = CharType.NPC;
	}

	public override void OnDamagedEffect(float att, ItemAwakeningType awakening, bool iscri = false)
	{
		base.OnDamagedEffect(att, awakening, iscri);
		if (iscri)
		{
			// Critical hits on an NPC shake the main camera, which needs a ShakePosition
			// component.
			Camera.main.GetComponent<ShakePosition>().Shake();
		}
	}

	public override void Initialize()
	{
		base.Initialize();
		SingletonMonoBehaviour<GameMgr>.Instance.AddNpc(this);
		this.targetlist = SingletonMonoBehaviour<GameMgr>.Instance.playerlist;
		// The script's attack speed becomes the base value and also drives the animator's attspd
		// parameter.
		base.originAttSpd = base.info.attspd;
		this.ani.SetFloat("attspd", base.info.attspd);
	}

	public override void ScriptInit()
	{
		int selectStage = SingletonMonoBehaviour<GameOption>.Instance.selectStage;
		// NPC scripts are grouped per stage; scriptIndex picks the entry within the selected
		// stage's list.
		List<CharScript> list = Singleton<ScriptMgr>.Instance.npcMap[selectStage];
		this.SetScript(list[base.scriptIndex]);
	}

	public override void OnDie()
	{
		base.OnDie();
		base.ChangeState(CharState.DEAD, null);
		SingletonMonoBehaviour<GameMgr>.Instance.NpcDie(this);
		base.Invoke("DieToIdleAni", 1f);
	}

	protected override void ReleasePoolMgr()
	{
		// Pooled release destroys the object outright.
		UnityEngine.Object.DestroyImmediate(base.gameObject);
	}

	public override void LaunchBuff(int index)
	{
		base.LaunchBuff(index);
		BuffScript buffScript = Singleton<ScriptMgr>.Instance.GetBuffScript(index);
		List<BaseCharacter> list = new List<BaseCharacter>();
		BuffTarget target = buffScript.target;
		// Only ENEMYTEAM (players) and MYTEAM (NPCs) fill the list; any other target leaves it
		// empty, so no buff is created.
		if (target != BuffTarget.ENEMYTEAM)
		{
			if (target == BuffTarget.MYTEAM)
			{
				list = new List<BaseCharacter>(SingletonMonoBehaviour<GameMgr>.Instance.npclist);
			}
		}
		else
		{
			list = new List<BaseCharacter>(SingletonMonoBehaviour<GameMgr>.Instance.playerlist);
		}
		for (int i = 0; i < list.Count; i++)
		{
			// Dead characters are skipped; each living one gets its own buff with this NPC as
			// caster.
			if (!list[i].isDie)
			{
				BaseCharacter baseCharacter = list[i];
				Singleton<BuffFactory>.Instance.Create(buffScript, baseCharacter, this);
			}
		}
	}

	public override void LaunchBuff(int index, float value)
	{
		// Same targeting as the one-argument overload; value reaches only the base call.
		base.LaunchBuff(index, value);
		BuffScript buffScript = Singleton<ScriptMgr>.Instance.GetBuffScript(index);
		List<BaseCharacter> list = new List<BaseCharacter>();
		BuffTarget target = buffScript.target;
		if (target != BuffTarget.ENEMYTEAM)
		{
			if (target == BuffTarget.MYTEAM)
			{
				list = new List<BaseCharacter>(SingletonMonoBehaviour<GameMgr>.Instance.npclist);
			}
		}
		else
		{
			list = new List<BaseCharacter>(SingletonMonoBehaviour<GameMgr>.Instance.playerlist);
		}
		for (int i = 0; i < list.Count; i++)
		{
			if (!list[i].isDie)
			{
				BaseCharacter baseCharacter = list[i];
				Singleton<BuffFactory>.Instance.Create(buffScript, baseCharacter, this);
			}
		}
	}
}
