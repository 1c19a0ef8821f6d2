/*
 * Damage over time: activation tints the owner and deals one poison hit at once, then Update
 * repeats the same hit about every second until DeActive restores the color.
 */
using DG.Tweening;
using UnityEngine;

public class BuffDot : Buff
{
    private float checkTime;
    private int value;

    public BuffDot(BuffScript _script, BaseCharacter _owner,BaseCharacter _caster) : base(_script, _owner,_caster)
    {

    }

    public override void Active()
    {
        checkTime = Time.time;
        owner.SetColor(script.color);
        // Scaled by the caster's attack, not the owner's, and computed once; e.g. 10 percent of
        // 300 gives 30 per hit.
        float tmp= (script.value * caster.GetTotalAtt() * 0.01f);
        value = System.Convert.ToInt32(tmp);
        owner.OnDamagedPoison(value, script.attTextColor);
    }

    public override void Update()
    {
        // Fires at most one hit per Update call, and checkTime resets to now, so a long frame
        // never yields extra hits.
        float tmpTime = Time.time - checkTime;
        if (tmpTime >= 1)
        {
            checkTime = Time.time;
            owner.OnDamagedPoison(value, script.attTextColor);
        }
    }

    public override void DeActive()
    {
        base.DeActive();
        owner.RevertColor();
    }

}
