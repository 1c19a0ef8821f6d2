/*
 * Fills one reward row with a name and its chance, so p 2.5 shows as "2.5000%".
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemPercentUI : MonoBehaviour
{
    public Text nameStr;
    public Text percentStr;

    public void Set(string n, float p)
    {
        nameStr.text = n;
        percentStr.text = string.Format("{0}%", p.ToString("N4"));
    }
}
