/*
 * Keeps a running box count on a text label as x plus the count. AddBox plays the animation and
 * pickup sound and adds c, so a negative c lowers the total.
 */
using UnityEngine;
using UnityEngine.UI;

public class InfinityIngameUI : SingletonMonoBehaviour<InfinityIngameUI>
{
    public Text countStr;
    private int count;

    public Animation ani;

    void Awake()
    {
        countStr.text = string.Format("x{0}", count);
    }

    public void AddBox(int c)
    {
        ani.Play();
        count += c;
        countStr.text = string.Format("x{0}", count);
        SingletonMonoBehaviour<AudioMgr>.Instance.EffectPlay("itemGet");
    }
}
