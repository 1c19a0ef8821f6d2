/*
 * Win result panel. Set grants reinforcement for the reached round and shows the amount, and each
 * enable replays the reveal animation. The NPC info button takes the opponent's RankingListInfo
 * from StageMgr, and ConverEquips parses its equipment and relic strings into items and relics for
 * RankCharInfoUI. Exit shows an interstitial ad, then returns to the main scene through the
 * loading scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class WinningResultUI : MonoBehaviour
{
    public Button npcinfo, exit;
    public Text diaStr;
    public GameObject[] aniObj;

    public RankCharInfoUI infoUI;
    ItemInfo[] items = null;
    ItemInfo relics = null;

    void Awake()
    {
        exit.onClick.AddListener(() => { OnMain(); });
        npcinfo.onClick.AddListener(() => { OnInfo(); });
    }

    /// <summary>
    /// Entries are split on '&amp;', and the part after the last '&amp;' is dropped; entry i fills
    /// ItemParts i. Each entry is split on '|', its last piece is dropped and commas are stripped.
    /// That gives rating, index, lv and value, then add1, awakening and add2 when present. Example:
    /// "2|5|10|300|&amp;" gives rating 2, index 5, lv 10, value 300. Fewer than four numbers makes
    /// Dequeue throw, and a non-number makes int.Parse throw.
    /// </summary>
    void ConverEquips(string equips, string relicsStr)
    {
        int count = System.Enum.GetValues(typeof(ItemParts)).Length;
        items = new ItemInfo[count];

        

        // Defaults come first, so parts with no entry still show a base item at index 0.
        for (int i = 0; i < items.Length; i++)
        {
            ItemInfo item = new ItemInfo();
            item.index = 0;
            item.parts = (ItemParts)i;
            items[i] = item;
        }

        // Neck and ring default to -1 and are skipped when the min values are filled in.
        items[(int)ItemParts.NECK].index = -1;
        items[(int)ItemParts.RING].index = -1;

        for (int i = 0; i < items.Length; i++)
        {
            ItemInfo item = items[i];
            if (item.index != -1)
            {
                ItemScript script = Singleton<ScriptMgr>.Instance.GetItem(item.parts, item.rating, item.index);
                item.value = script.min;
            }
        }

        string[] sp = equips.Split('&');

        for (int i = 0; i < sp.Length - 1; i++)
        {
            string[] s = sp[i].Split('|');
            Queue<int> queue = new Queue<int>();
            for (int j = 0; j < s.Length - 1; j++)
            {
                s[j] = s[j].Replace(",", string.Empty);
                queue.Enqueue(int.Parse(s[j]));
            }

            ItemInfo item = new ItemInfo();
            item.parts = (ItemParts)i;

            item.rating = (ItemRating)queue.Dequeue();
            item.index = queue.Dequeue();
            item.lv = queue.Dequeue();
            item.value = queue.Dequeue();
            if (queue.Count > 0)
                item.add1 = queue.Dequeue();

            if (queue.Count > 0)
                item.awakening = queue.Dequeue();

            if (queue.Count > 0)
                item.add2 = queue.Dequeue();

            items[i] = item;
        }

        // index -1 stays as the marker for no relic when relicsStr is empty.
        relics = new ItemInfo();
        relics.index = -1;

        if (!string.IsNullOrEmpty(relicsStr))
        {
            sp = relicsStr.Split('&');
            // Only the first '&' entry is read. Empty pieces are skipped, then index and lv are
            // taken in that order.
            string[] s = sp[0].Split('|');
            Queue<int> queue = new Queue<int>();
            for (int j = 0; j < s.Length; j++)
            {
                s[j] = s[j].Replace(",", string.Empty);
                if (!string.IsNullOrEmpty(s[j]))
                    queue.Enqueue(int.Parse(s[j]));
            }

            relics.index = queue.Dequeue();
            relics.lv = queue.Dequeue();
        }
    }

    void OnInfo()
    {
        RankingListInfo info = SingletonMonoBehaviour<StageMgr>.Instance.GetNpcInfo();

        ConverEquips(info.equips, info.relics);

        infoUI.gameObject.SetActive(true);
        infoUI.Set(info.nick, info.ranking , items, relics);
    }


    void OnMain()
    {
        SingletonMonoBehaviour<AdmobInterstitialScript>.Instance.Show();

        SingletonMonoBehaviour<AudioMgr>.Instance.OnButtonClicked();
        SingletonMonoBehaviour<ObjectPoolMgr>.Instance.ReleaseAll();
        SingletonMonoBehaviour<GameOption>.Instance.SetLoad("main");
        SceneManager.LoadScene("loading");

    }

    /// <summary>
    /// The amount is stored in dia and shown in diaStr but added as reinforcement. Each call grants
    /// it again.
    /// </summary>
    public void Set(int round)
    {
        int dia = Util.GetRewardWinning(round);

        SingletonMonoBehaviour<GameOption>.Instance.AddReinforcement(dia);
        diaStr.text = dia.ToString();
    }

    void OnEnable()
    {
        StartCoroutine("Animation");
    }

    /// <summary>
    /// Hides every object, then shows them one by one, half a second apart. The coroutine is
    /// started by name, so a rename breaks it.
    /// </summary>
    IEnumerator Animation()
    {
        System.Array.ForEach(aniObj, a => { a.SetActive(false); });

        int index = 0;
        for (int i = 0; i < aniObj.Length; i++)
        {
            aniObj[index++].SetActive(true);

            yield return new WaitForSeconds(0.5f);
        }
    }
}
