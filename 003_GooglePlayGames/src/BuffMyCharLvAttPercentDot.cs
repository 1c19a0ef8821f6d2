/*
 * Poison damage over time: activation tints the owner and deals one hit sized from the caster's
 * total attack, then Update repeats that same hit roughly once a second until deactivation
 * restores the color.
 */
using System;
using UnityEngine;

public class BuffMyCharLvAttPercentDot : Buff
{
	private float checkTime;

	private int value;

	public BuffMyCharLvAttPercentDot(BuffScript _script, BaseCharacter _owner, BaseCharacter _caster) : base(_script, _owner, _caster)
	{
	}

	public override void Active()
	{
		this.checkTime = Time.time;
		this.owner.SetColor(this.script.color);
		// Script value is a percent of attack: 200 attack with value 5 gives 10 before the random
		// 0.95–1.15 spread.
		float damage = (float)this.caster.GetTotalAtt() * 0.01f * this.script.value;
		damage *= Util.Rand(0.95f, 1.15f);
		this.value = Convert.ToInt32(damage);
		this.owner.OnDamagedPoison(this.value, this.script.attTextColor);
	}

	public override void Update()
	{
		float elapsed = Time.time - this.checkTime;
		if (elapsed >= 1f)
		{
			this.checkTime = Time.time;
			this.owner.OnDamagedPoison(this.value, this.script.attTextColor);
		}
	}

	public override void DeActive()
	{
		base.DeActive();
		this.owner.RevertColor();
	}
}
