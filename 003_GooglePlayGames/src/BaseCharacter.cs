using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A fighter: its stats from a CharScript row plus equipment, its hp, its state and its attack loop.
/// Battle attacks the first living character of targetlist every ATTACK_TERM / attspd seconds.
/// </summary>
public abstract class BaseCharacter : MonoBehaviour
{
	/// <summary>
	/// Seconds between two attacks at attack speed 1.
	/// </summary>
	const float ATTACK_TERM = 1.0f;
	/// <summary>
	/// Seconds a hit staggers an attacking character.
	/// </summary>
	const float DAMAGE_TERM = 0.3f;

	public Animator ani;
	public WorldCanvas WorldCanvas;

	public CharInfo info = new CharInfo();
	/// <summary>
	/// What equipment, collections and buffs added on top of the script row.
	/// </summary>
	public CharInfo addinfo = new CharInfo();

	public CharType charType;
	public Vector3 viewDir;
	/// <summary>
	/// Placed at this position by Initialize.
	/// </summary>
	public Vector3 position;
	public int scriptIndex;
	public float originAttSpd;
	public ItemAwakeningType awakeningType;

	public List<BaseCharacter> targetlist = new List<BaseCharacter>();
	public List<ItemSetInfo> itemSetList = new List<ItemSetInfo>();
	public List<ItemSetBuffInfo> itemSetBuffList = new List<ItemSetBuffInfo>();

	public int currHp;
	public bool isDie;
	public CharState state;

	protected CharScript script;
	protected BuffMgr buffMgr;

	bool isInvicible;
	/// <summary>
	/// True while the attack loop runs: only then does a hit stagger or draw a counter.
	/// </summary>
	bool isBattle;
	float stateTime;
	int battleCount;

	List<SkillScript> skills = new List<SkillScript>();
	List<float> skillTimes = new List<float>();
	List<bool> skillUsed = new List<bool>();

	public float maxHp
	{
		get { return info.maxHp; }
	}

	public float hpRate
	{
		get { return currHp / info.maxHp; }
	}

	protected virtual void Awake()
	{
		buffMgr = GetComponent<BuffMgr>();
	}

	/* init */
	public virtual void Initialize()
	{
		ScriptInit();

		isDie = false;
		isInvicible = false;
		isBattle = false;
		buffMgr.Clear();
		transform.position = position;
		currHp = Convert.ToInt32(info.maxHp);
		PlayAnimation("Idle");
	}

	/// <summary>
	/// The player's own row of charScript; npcs read their own tables.
	/// </summary>
	public virtual void ScriptInit()
	{
		SetScript(ScriptMgr.Instance.charScript[scriptIndex]);
	}

	public void SetScript(CharScript _script)
	{
		script = _script;
		SetInfo();
	}

	/// <summary>
	/// Back to the script row's stats, before equipment and levels.
	/// </summary>
	public void SetInfo()
	{
		info = new CharInfo();
		info.hp = script.hp;
		info.maxHp = script.hp;
		info.att = script.att;
		info.def = script.def;
		info.cri = script.critical;
		info.crichance = script.crichance;
		info.attspd = script.attspd;
		info.avoid = script.avoid;
		addinfo = new CharInfo();
		originAttSpd = info.attspd;
	}

	/* stats */
	public int GetTotalAtt()
	{
		return info.att + Convert.ToInt32(info.att * info.attper * 0.01f);
	}

	public int GetTotalDef()
	{
		return info.def + Convert.ToInt32(info.def * info.defper * 0.01f);
	}

	public void AddHp(int v)
	{
		info.hp += v;
		info.maxHp = info.hp;
		addinfo.hp += v;
	}

	public void AddHpPer(float v)
	{
		info.hpPer += v;
		addinfo.hpPer += v;
	}

	public void AddAtt(int v)
	{
		info.att += v;
		addinfo.att += v;
	}

	public void AddAttPer(float v)
	{
		info.attper += v;
		addinfo.attper += v;
	}

	public void AddDef(int v)
	{
		info.def += v;
		addinfo.def += v;
	}

	public void AddDefPer(float v)
	{
		info.defper += v;
		addinfo.defper += v;
	}

	public void AddCritical(float v)
	{
		info.cri += v;
		addinfo.cri += v;
	}

	public void AddCriChance(float v)
	{
		info.crichance += v;
		addinfo.crichance += v;
	}

	public void AddPenetrate(float v)
	{
		info.penetrate += v;
		addinfo.penetrate += v;
	}

	public void AddGold(float v)
	{
		info.gold += v;
		addinfo.gold += v;
	}

	public void AddAvoid(float v)
	{
		info.avoid += v;
		addinfo.avoid += v;
	}

	/// <summary>
	/// v is a percent of the base speed: 10 turns attspd 1 into 1.1.
	/// </summary>
	public void AddAttSpd(float v)
	{
		info.attspd += v * 0.01f;
		addinfo.attspd += v;
	}

	public void AddDouble(float v)
	{
		info.doubleAtt += v;
		addinfo.doubleAtt += v;
	}

	public void AddCounter(float v)
	{
		info.counter += v;
		addinfo.counter += v;
	}

	public void AddDex(float v)
	{
		info.dex += v;
		addinfo.dex += v;
	}

	public void AddMaxDamage(float v)
	{
		info.max_damage += v;
		addinfo.max_damage += v;
	}

	public void AddStunTolerance(float v)
	{
		info.stun_tolerance += v;
		addinfo.stun_tolerance += v;
	}

	/// <summary>
	/// Speed buffs: value is a percent of originAttSpd, -30 slows to 70%.
	/// </summary>
	public void SetSpeed(float value)
	{
		info.attspd = originAttSpd + originAttSpd * value * 0.01f;
		ani.SetFloat("attspd", info.attspd);
	}

	public void RevertSpeed()
	{
		info.attspd = originAttSpd;
		ani.SetFloat("attspd", info.attspd);
	}

	public void SetColor(Color color)
	{
		SpriteRenderer[] renderers = GetComponentsInChildren<SpriteRenderer>(true);
		for (int i = 0; i < renderers.Length; i++)
		{
			renderers[i].color = color;
		}
	}

	public void RevertColor()
	{
		SetColor(Color.white);
	}

	public void SetInvicible(bool active)
	{
		isInvicible = active;
	}

	/* hp */
	/// <summary>
	/// 0 or less fills the hp to maxHp.
	/// </summary>
	public void SetHp(int hp)
	{
		if (hp <= 0)
		{
			hp = Convert.ToInt32(info.maxHp);
		}
		currHp = hp;
		SetHpBar();
	}

	protected virtual void SetHpBar()
	{
		IngameUI.Instance.SetHp(currHp, maxHp, charType);
	}

	public void OnHeal(int value)
	{
		if (isDie)
		{
			return;
		}

		currHp += value;
		if (currHp > maxHp)
		{
			currHp = Convert.ToInt32(maxHp);
		}
		SetHpBar();
	}

	/* battle */
	public virtual void GameStart()
	{
		ChangeState(CharState.ATTACK, null);
	}

	public virtual void NextInit()
	{
		PlayAnimation("Idle");
	}

	/// <summary>
	/// Ends the attack loop when the fight is over; the dead stay as they lie.
	/// </summary>
	public void StopBattle()
	{
		isBattle = false;
		battleCount++;
		StopCoroutine("Battle");
		if (!isDie)
		{
			PlayAnimation("Idle");
		}
	}

	public void ClearBuff()
	{
		buffMgr.Clear();
	}

	/// <summary>
	/// ATTACK starts the attack loop, DAMAGE and STUN hold it for a while (STUN for param[0]
	/// seconds), DEAD ends it.
	/// </summary>
	public void ChangeState(CharState _state, object[] param)
	{
		if (isDie && _state != CharState.DEAD)
		{
			return;
		}

		switch (_state)
		{
			case CharState.ATTACK:
				state = CharState.ATTACK;
				isBattle = true;
				StartCoroutine("Battle");
				break;
			case CharState.DAMAGE:
				PlayAnimation("Damage");
				if (state == CharState.ATTACK)
				{
					state = CharState.DAMAGE;
					stateTime = DAMAGE_TERM;
				}
				break;
			case CharState.STUN:
				PlayAnimation("Stun");
				EffectMgr.Instance.Launch(EffDefine.STUN, transform);
				state = CharState.STUN;
				stateTime = Convert.ToSingle(param[0]);
				break;
			case CharState.DEAD:
				state = CharState.DEAD;
				isBattle = false;
				StopCoroutine("Battle");
				PlayAnimation("Dead");
				break;
		}
	}

	/// <summary>
	/// A hit staggers the character; bosses and the dragon override this to stand firm.
	/// </summary>
	protected virtual void ChangeDamaged()
	{
		ChangeState(CharState.DAMAGE, null);
	}

	/// <summary>
	/// The attack loop. A newer Battle replaces a running one, so starting it twice still attacks
	/// once per term.
	/// </summary>
	protected IEnumerator Battle()
	{
		int count = ++battleCount;
		float time = ATTACK_TERM / info.attspd;
		SkillInit();

		while (count == battleCount)
		{
			if (state == CharState.DAMAGE || state == CharState.STUN)
			{
				stateTime -= Time.deltaTime;
				if (stateTime <= 0f)
				{
					state = CharState.ATTACK;
				}
			}
			else if (state == CharState.ATTACK)
			{
				UpdateSkill();

				time -= Time.deltaTime;
				if (time <= 0f)
				{
					time = ATTACK_TERM / info.attspd;
					BaseCharacter target = GetTarget();
					if (target != null)
					{
						Attack(target);
					}
				}
			}
			yield return null;
		}
	}

	BaseCharacter GetTarget()
	{
		return targetlist.Find(t => !t.isDie);
	}

	void Attack(BaseCharacter target)
	{
		PlayAnimation("Attack");

		Hit(target, false);
		// A double attack strikes once more at once.
		if (Util.Rand(info.doubleAtt))
		{
			Hit(target, false);
		}

		if (!isBattle)
		{
			return;
		}

		// Set buffs from equipment fire on an attack with their chance.
		for (int i = 0; i < itemSetBuffList.Count; i++)
		{
			ItemSetBuffInfo setBuff = itemSetBuffList[i];
			if (Util.Rand(setBuff.percent))
			{
				LaunchBuff(ScriptMgr.Instance.GetBuffScript(setBuff.buff));
			}
		}
	}

	/// <summary>
	/// Avoid (less the attacker's dex) misses; the damage is the total attack times 0.95 to 1.15
	/// (max_damage raises the top), less the target's total defence unless penetrate ignores it, at
	/// least 1; a critical doubles it and adds cri percent on top.
	/// </summary>
	void Hit(BaseCharacter target, bool isCounter)
	{
		if (target.isDie)
		{
			return;
		}

		if (Util.Rand(target.info.avoid - info.dex))
		{
			return;
		}

		float damage = GetTotalAtt() * Util.Rand(0.95f, 1.15f + info.max_damage * 0.01f);
		if (!Util.Rand(info.penetrate))
		{
			damage -= target.GetTotalDef();
		}
		if (damage < 1f)
		{
			damage = 1f;
		}

		bool iscri = Util.Rand(info.crichance);
		if (iscri)
		{
			damage *= 2f + info.cri * 0.01f;
		}

		target.OnDamaged(this, damage, iscri, isCounter);
	}

	/// <summary>
	/// A counter strikes the attacker back at once; a counter is never countered.
	/// </summary>
	void OnDamaged(BaseCharacter attacker, float damage, bool iscri, bool isCounter)
	{
		if (isDie || isInvicible)
		{
			return;
		}

		OnDamagedEffect(damage, attacker.awakeningType, iscri);

		// Only a fighter in its attack loop strikes back or staggers; the dead have left it.
		if (!isBattle || state != CharState.ATTACK)
		{
			return;
		}

		if (!isCounter && Util.Rand(info.counter))
		{
			Hit(attacker, true);
		}

		if (isBattle && !Util.Rand(info.stun_tolerance))
		{
			ChangeDamaged();
		}
	}

	/// <summary>
	/// Takes att off the hp; the hit effect shows the attacker's awakening on a critical.
	/// </summary>
	public virtual void OnDamagedEffect(float att, ItemAwakeningType awakening, bool iscri = false)
	{
		if (isDie)
		{
			return;
		}

		int effect = EffDefine.HIT;
		if (iscri)
		{
			switch (awakening)
			{
				case ItemAwakeningType.AWAKENING: effect = EffDefine.CRITICAL_AWAKENING; break;
				case ItemAwakeningType.LEGEND: effect = EffDefine.CRITICAL_AWAKENING_LEGEND; break;
				default: effect = EffDefine.CRITICAL; break;
			}
		}
		EffectMgr.Instance.Launch(effect, transform);

		TakeDamage(Convert.ToInt32(att));
	}

	/// <summary>
	/// Damage over time from a dot buff.
	/// </summary>
	public void OnDamagedPoison(int damage, AttTextColorType color)
	{
		if (isDie || isInvicible)
		{
			return;
		}

		TakeDamage(damage);
	}

	void TakeDamage(int damage)
	{
		currHp -= damage;
		if (currHp < 0)
		{
			currHp = 0;
		}
		SetHpBar();

		if (currHp <= 0)
		{
			OnDie();
		}
	}

	/// <summary>
	/// The buffs on the fallen run out by themselves: a dot kills from inside the BuffMgr's own
	/// loop, which must not be emptied under it.
	/// </summary>
	public virtual void OnDie()
	{
		isDie = true;
		isBattle = false;
		battleCount++;
		StopCoroutine("Battle");
	}

	void DieToIdleAni()
	{
		PlayAnimation("Idle");
	}

	/* skills of the script row: AWAKE fires when the fight starts, TIMER every coolTime, CHECKHP
	 * when hp falls to value percent; isOnce fires once a fight */
	void SkillInit()
	{
		skills.Clear();
		skillTimes.Clear();
		skillUsed.Clear();
		if (script == null || script.skill == -1)
		{
			return;
		}

		List<SkillScript> list = ScriptMgr.Instance.GetSkillScript(script.skill);
		if (list == null)
		{
			return;
		}

		for (int i = 0; i < list.Count; i++)
		{
			skills.Add(list[i]);
			skillTimes.Add(list[i].type == SkillProgressType.TIMER ? list[i].coolTime : 0f);
			skillUsed.Add(false);
		}
	}

	void UpdateSkill()
	{
		for (int i = 0; i < skills.Count; i++)
		{
			SkillScript skill = skills[i];
			if (skillUsed[i] && (skill.isOnce || skill.type == SkillProgressType.AWAKE))
			{
				continue;
			}

			skillTimes[i] -= Time.deltaTime;
			if (skillTimes[i] > 0f)
			{
				continue;
			}

			if (skill.type == SkillProgressType.CHECKHP && hpRate * 100f > skill.value)
			{
				continue;
			}

			skillTimes[i] = skill.coolTime;
			skillUsed[i] = true;
			UseSkill(skill);
		}
	}

	void UseSkill(SkillScript skill)
	{
		if (!string.IsNullOrEmpty(skill.trigger))
		{
			ani.SetTrigger(skill.trigger);
		}
		if (skill.effect != -1)
		{
			EffectMgr.Instance.Launch(skill.effect, transform);
		}
		if (skill.buff != -1)
		{
			LaunchBuff(skill.buff);
		}
	}

	/* buff: the subclasses hand the buff to their targets, the base shows the cast */
	public virtual void LaunchBuff(int index)
	{
		LaunchBuffEffect(ScriptMgr.Instance.GetBuffScript(index));
	}

	public virtual void LaunchBuff(int index, float value)
	{
		LaunchBuffEffect(ScriptMgr.Instance.GetBuffScript(index));
	}

	public virtual void LaunchBuff(BuffScript buff)
	{
		LaunchBuffEffect(buff);
	}

	void LaunchBuffEffect(BuffScript buff)
	{
		if (buff.effect != -1)
		{
			EffectMgr.Instance.Launch(buff.effect, transform);
		}
	}

	public void PlayAnimation(string name)
	{
		ani.Play(name);
	}

	/* pool */
	public void ReleaseObject()
	{
		ReleasePoolMgr();
	}

	/// <summary>
	/// Back to its pool in ObjectPoolMgr; most fighters destroy themselves after this.
	/// </summary>
	protected virtual void ReleasePoolMgr()
	{
		CancelInvoke();
		StopAllCoroutines();
		buffMgr.Clear();
		ObjectPoolMgr.Instance.ReleaseObject(gameObject);
	}
}
