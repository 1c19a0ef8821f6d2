/// <summary>
/// Puts the owner into the stun state with the script's time as the state parameter; deactivation
/// runs only the base teardown.
/// </summary>
public class BuffStun : Buff
{
	public BuffStun(BuffScript _script, BaseCharacter _owner, BaseCharacter _caster) : base(_script, _owner, _caster)
	{
	}

	public override void Active()
	{
		object[] param = new object[]
		{
			this.script.time
		};
		this.owner.ChangeState(CharState.STUN, param);
	}

	public override void DeActive()
	{
		base.DeActive();
	}
}
