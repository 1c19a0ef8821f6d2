/*
 * Adds the script's value times its multiplier to the owner's critical chance, and subtracts that
 * stored amount on deactivation.
 */
using UnityEngine;

public class BuffCriChance : Buff
{
	/// <summary>
	/// Stored so DeActive removes exactly what Active added.
	/// </summary>
	private float value;

	public BuffCriChance(BuffScript _script, BaseCharacter _owner, BaseCharacter _caster) : base(_script, _owner, _caster)
	{
	}

	public override void Active()
	{
		this.value = this.script.value * this.script.multi;
		this.owner.AddCriChance(this.value);
	}

	public override void DeActive()
	{
		base.DeActive();
		this.owner.AddCriChance(-this.value);
	}
}
