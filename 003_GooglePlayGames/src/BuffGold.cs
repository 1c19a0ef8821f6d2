/*
 * Adds script.value gold to the owner on activation and subtracts the same amount on deactivation.
 */
using UnityEngine;

public class BuffGold : Buff
{
    public BuffGold(BuffScript _script, BaseCharacter _owner, BaseCharacter _caster) : base(_script, _owner, _caster)
    {
    }
    public override void Active()
    {
        owner.AddGold(script.value);
    }
    public override void DeActive()
    {
        base.DeActive();
        owner.AddGold(-script.value);
    }
}
