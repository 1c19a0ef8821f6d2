/*
 * Sets the owner invincible on activation and clears invincibility on deactivation, after the base
 * teardown.
 */
using UnityEngine;

public class BuffInvicible : Buff
{
	public BuffInvicible(BuffScript _script, BaseCharacter _owner, BaseCharacter _caster) : base(_script, _owner, _caster)
	{
	}

	public override void Active()
	{
		this.owner.SetInvicible(true);
	}

	public override void DeActive()
	{
		base.DeActive();
		this.owner.SetInvicible(false);
	}
}
