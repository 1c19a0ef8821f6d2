/*
 * Heals the owner once on activation by script.value percent of its total attack, never less than
 * 1; deactivation only runs the base cleanup.
 */
using UnityEngine;

public class BuffVomiting : Buff
{
    public BuffVomiting(BuffScript _script,BaseCharacter _owner, BaseCharacter _caster) : base(_script,_owner,_caster)
    {
        
    }

    public override void Active()
    {
        float value = (script.value * owner.GetTotalAtt() * 0.01f);
        // Clamped before rounding, so a tiny or negative result still heals 1 rather than 0 or
        // less.
        if (value < 1)
        {
            value = 1;
        }
        owner.OnHeal(System.Convert.ToInt32(value));
    }

    public override void DeActive()
    {
        base.DeActive();
    }
}
