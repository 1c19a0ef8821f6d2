/*
 * Builds a fixed pool of six enrollment buttons and drives them as a group. Set shows one button
 * per item of the chosen part and rating. The auto and synthesis actions walk the buttons in list
 * order. Each button keeps its own remaining count, and every unit it enrolls is also forwarded to
 * SynthesisToTalMgrUI, so the pool and the total there move together. Init must run before Set,
 * because Set indexes the list that Init fills.
 */
using UnityEngine;
using System.Collections.Generic;

public class EnrollmentMgrUI : SingletonMonoBehaviour<EnrollmentMgrUI>
{
    public Transform parent;
    List<EnrollmentUI> uis = new List<EnrollmentUI>();

    public void Init()
    {
        // Six buttons are created once, and each item of a rating is bound to the button at the
        // same position, so a rating passed to Set must have at most six items.
        for(int i = 0, count = 6; i < count; i++)
        {
            GameObject preb = SingletonMonoBehaviour<Resource>.Instance.Instantiate("UI/EnrollmentBtn");
            preb.transform.SetParent(parent, false);
            EnrollmentUI ui = preb.GetComponent<EnrollmentUI>();
            uis.Add(ui);
        }
    }

    public void Set(ItemParts parts, ItemRating rating)
    {
        // Hide every button first, so buttons beyond the new item count stay hidden after an
        // earlier Set.
        uis.ForEach((EnrollmentUI u) => { u.gameObject.SetActive(false); });
        ItemRatingScript s = Singleton<ScriptMgr>.Instance.GetItemPartsRating(parts, rating);

        for(int i = 0; i < s.list.Count; i++)
        {
            ItemScript script = Singleton<ScriptMgr>.Instance.GetItem(parts, rating, i);
            uis[i].gameObject.SetActive(true);
            uis[i].Set(script, parts, rating);
        }
    }

    public void Release(int index)
    {
        uis[index].Release();
    }

    /// <summary>
    /// First enrolls min units to finish the current batch. It then sums what is left on all six
    /// buttons and enrolls the largest multiple of three; for example, 7 left gives 6.
    /// </summary>
    public void OnAuto(int min)
    {
        AutoEnrollment(min);
        int count = 0;
        for(int i = 0; i < uis.Count; i++)
        {
            count += uis[i].GetCount();
        }

        int synthesis = count / 3;
        synthesis *= 3;
        AutoEnrollment(synthesis);
    }

    /// <summary>
    /// Stays on one button while it accepts units and moves to the next when Enrollment returns
    /// false. It stops after c successes or past the last button. With c = 4 and counts 1 and 5,
    /// button 0 gives 1 and button 1 gives 3.
    /// </summary>
    void AutoEnrollment(int c)
    {
        if (c <= 0)
            return;

        int index = 0;
        int count = c;
        while (true)
        {
            bool enroll = uis[index].Enrollment();
            if (!enroll)
            {
                index++;
                if (index >= uis.Count)
                {
                    break;
                }
            }
            else
            {
                count--;
                if (count <= 0)
                {
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Only visible buttons commit their enrolled amounts.
    /// </summary>
    public void OnSynthesis()
    {
        for(int i = 0; i < uis.Count; i++)
        {
            if (uis[i].gameObject.activeSelf)
            {
                uis[i].Synthesis();
            }
        }
    }
}
