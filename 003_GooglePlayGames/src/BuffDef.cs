/*
 * Raises the owner's defense by script.value percent of its total defense, times script.multi, and
 * takes that same amount back on deactivation.
 */
using UnityEngine;

public class BuffDef : Buff
{
    private int value;
    public BuffDef(BuffScript _script, BaseCharacter _owner,BaseCharacter _caster) : base(_script, _owner,_caster)
    {
        
    }
    public override void Active()
    {
        float tmp = script.value * owner.GetTotalDef() * 0.01f;
        tmp *= script.multi;
        // Kept so DeActive subtracts the exact amount added; e.g. 10 percent of 400 times 2 gives
        // 80.
        value = System.Convert.ToInt32(tmp);
        owner.AddDef(value);
    }
    public override void DeActive()
    {
        base.DeActive();
        owner.AddDef(-value);
    }
}
