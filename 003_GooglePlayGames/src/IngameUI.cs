/*
 * Singleton that forwards in-game HP, rate and buff updates to one of two IngamePlayerUI panels,
 * chosen by character type.
 */
using UnityEngine;

public class IngameUI : SingletonMonoBehaviour<IngameUI>
{
    public IngamePlayerUI player,npc;

    public void SetRate(float rate, int curr, CharType type)
    {
        // Only CharType.PLAYER goes to the player panel; every other type goes to npc, the same
        // rule the other three routing methods use.
        if(type == CharType.PLAYER)
        {
            player.SetRate(rate, curr);
        }
        else
        {
            npc.SetRate(rate, curr);
        }
    }

    public void SetHp(float curr, float max, CharType type)
    {
        if(type == CharType.PLAYER)
        {
            player.SetHp(curr, max);
        }
        else
        {
            npc.SetHp(curr, max);
        }
    }

    public void ActiveBuff(BuffScript script, CharType type)
    {
        if(type == CharType.PLAYER)
        {
            player.ActiveBuff(script);
        }
        else
        {
            npc.ActiveBuff(script);
        }        
    }

    public void ResetTimeBuff(BuffScript script,CharType type)
    {
        if(type == CharType.PLAYER)
        {
            player.ResetTimeBuff(script);
        }
        else
        {
            npc.ResetTimeBuff(script);
        }        
    }

    /// <summary>
    /// Advances both panels together, whatever their types.
    /// </summary>
    public void Next()
    {
        player.Next();
        npc.Next();
    }
}
