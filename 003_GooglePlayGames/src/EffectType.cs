/// <summary>
/// Effects launched by kind instead of index: EffectMgr finds the EffectScript row whose name is
/// the value's name.
/// </summary>
public enum EffectType
{
	CHARGING,
}
