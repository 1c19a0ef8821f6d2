/// <summary>
/// Raises the owner's avoid stat by the script's value when activated and takes the same amount
/// back when deactivated.
/// </summary>
public class BuffAvoid : Buff
{
	public BuffAvoid(BuffScript _script, BaseCharacter _owner, BaseCharacter _caster) : base(_script, _owner, _caster)
	{
	}

	public override void Active()
	{
		this.owner.AddAvoid(this.script.value);
	}

	public override void DeActive()
	{
		base.DeActive();
		this.owner.AddAvoid(-this.script.value);
	}
}
