/// <summary>
/// One buff on a character, made by BuffFactory and run by the owner's BuffMgr: Active when it
/// lands, Update every frame, DeActive when its time runs out.
/// </summary>
public class Buff
{
	public BuffScript script;
	public BaseCharacter owner;
	public BaseCharacter caster;
	/// <summary>
	/// Seconds left; BuffMgr counts it down from script.time.
	/// </summary>
	public float time;

	public BuffType type
	{
		get { return script.type; }
	}

	public Buff(BuffScript _script, BaseCharacter _owner, BaseCharacter _caster)
	{
		script = _script;
		owner = _owner;
		caster = _caster;
		time = script.time;
	}

	public virtual void Active()
	{
	}

	public virtual void Update()
	{
	}

	public virtual void DeActive()
	{
	}
}
