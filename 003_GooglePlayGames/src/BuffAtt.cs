/*
 * Raises the owner's attack by script.value percent of its total attack, times script.multi, and
 * takes that same amount back on deactivation.
 */
using UnityEngine;

public class BuffAtt : Buff
{
    private int value;
    public BuffAtt(BuffScript _script, BaseCharacter _owner,BaseCharacter _caster) : base(_script, _owner,_caster)
    {
        
    }
    public override void Active()
    {
        float tmp = script.value * owner.GetTotalAtt() * 0.01f;
        tmp *= script.multi;
        // Rounded to the nearest int and kept, so DeActive removes exactly what was added even if
        // total attack changes meanwhile; e.g. 20 percent of 500 times 1.5 gives 150.
        value = System.Convert.ToInt32(tmp);
        owner.AddAtt(value);
    }
    public override void DeActive()
    {
        base.DeActive();
        owner.AddAtt(-value);
    }
}
