/*
 * Passes script.value times script.multi to the owner's SetSpeed and tints the owner with the
 * script color; deactivation undoes both through the owner's revert calls.
 */
using UnityEngine;

public class BuffAttSpd : Buff
{
    public BuffAttSpd(BuffScript _script, BaseCharacter _owner, BaseCharacter _caster) : base(_script, _owner, _caster)
    {
    }

    public override void Active()
    {
        float value = script.value * script.multi;
        owner.SetSpeed(value);
        owner.SetColor(script.color);
    }
    public override void DeActive()
    {
        base.DeActive();
        owner.RevertSpeed();
        owner.RevertColor();
    }
}
