/*
 * Plain HP bar set either from current and max values, shown as "curr/max", or from a ratio, shown
 * as a percent. The Text label is optional.
 */
using UnityEngine;
using UnityEngine.UI;

public class NormalHpUI : MonoBehaviour 
{
    public Image image;
    public  Text  rateStr;

    private float currRate;

    public float GetCurrRate()
    {
        return currRate;
    }

    public void Set(float curr, float max)
    {
        image.fillAmount = curr / max;
        if (rateStr != null)
            rateStr.text = string.Format("{0}/{1}", curr.ToString("N0"), max.ToString("N0"));
    }

    /// <summary>
    /// Only this overload records currRate for GetCurrRate. A rate of 0.456 shows 45.6%.
    /// </summary>
    public void Set(float rate)
    {
        image.fillAmount = rate;
        currRate = rate;
        if( rateStr != null )
            rateStr.text = string.Format("{0}%", (rate * 100f).ToString("N1"));
    }
}
