/*
 * Looks up another player by nickname and shows their gear. StartFind posts the nickname, parses
 * each returned line of '%'-separated fields into a RankingListInfo, and ConverEquips decodes the
 * equipment and relic strings. The decoded data fills the item slots, the relic slot and
 * MainPlayer. A pooled FindPlayer is created at Awake and dressed by ChangeEquip. isFind turns
 * true only after a successful lookup and gates the info button.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class UserFindInvenTotalMgr : SingletonMonoBehaviour<UserFindInvenTotalMgr>
{
    string url = "http://game-server.example/item/userFind.php";
    public Text findStr;
    public MainPlayer mainPlayer;
    public Button btn;
    public Button infobtn;
    public Text lvStr;
    public Text nameStr;
    public Text petlvStr;

    public Text collectionStr;

    public GetChaItemUI[] itemUIs;
    public GetChaRelicsUI relicsUI;

    public PetInfoUI petinfoUI;

    FindPlayer player;
    bool isFind;
    ItemInfo[] items;
    ItemInfo relics;
    int lv;
    RankingListInfo info;

    void Awake()
    {
        btn.onClick.AddListener(() => OnClicked());
        infobtn.onClick.AddListener(() => OnInfo());

        SpawnChar();
    }

    void SpawnChar()
    {
        GameObject preb = SingletonMonoBehaviour<ObjectPoolMgr>.Instance.GetFindChar();
        player = preb.GetComponent<FindPlayer>();
        // The pooled character is placed at (999, 999, 999).
        player.position = Vector3.one * 999;
        player.Initialize();
    }

    void OnInfo()
    {
        if (!isFind)
            return;

        SingletonMonoBehaviour<UImgr>.Instance.ShowInvenMoreInfoMgr(player, lv);
    }

    void ConverEquips(string equips, string relicsStr)
    {

        // One slot per ItemParts value, indexed by the enum's integer value.
        int length = System.Enum.GetValues(typeof(ItemParts)).Length;
        items = new ItemInfo[length];

        for(int i = 0; i < items.Length; i++)
        {
            ItemInfo info = new ItemInfo();
            info.index = 0;
            info.parts = (ItemParts)i;
            items[i] = info;
        }


        // 반지 2개.
        items[(int)ItemParts.NECK].index = -1;
        // Slots 3 and 4 (neck and ring) start empty (-1) and are skipped when drawn.
        items[(int)ItemParts.RING].index = -1;

        // Default slots take the minimum value from their item script.
        for (int i = 0; i < items.Length; i++)
        {
            ItemInfo info = items[i];
            if (info.index != -1)
            {
                ItemScript s = Singleton<ScriptMgr>.Instance.GetItem(info.parts, info.rating, info.index);
                info.value = s.min;
            }
        }

        // Entries are separated by '&' with a trailing separator, so the last piece is skipped;
        // entry i fills slot i. Within an entry the fields are '|'-separated, and the last piece
        // is dropped. The fields are rating, index, lv and value, then optionally add1, awakening
        // and add2. For example, "2|5|3|100|" gives rating 2, index 5, level 3 and value 100.
        string[] split1 = equips.Split('&');
        
        for (int i = 0; i < split1.Length - 1; i++)
        {
            string[] split2 = split1[i].Split('|');
            Queue<int> queue = new Queue<int>();

            for (int j = 0; j < split2.Length - 1; j++)
            {
                queue.Enqueue(int.Parse(split2[j]));
            }

            ItemInfo info = new ItemInfo();
            info.parts = (ItemParts)i;
            info.rating = (ItemRating)queue.Dequeue();
            info.index = queue.Dequeue();
            info.lv = queue.Dequeue();
            info.value = queue.Dequeue();
            // Optional fields are taken in order while any remain, so an entry with five numbers
            // sets only add1.
            if (queue.Count > 0)
            {
                info.add1 = queue.Dequeue();
            }

            if (queue.Count > 0)
            {
                info.awakening = queue.Dequeue();
            }

            if (queue.Count > 0)
            {
                info.add2 = queue.Dequeue();
            }

            items[i] = info;
        }

        // 일단 리셋.
        System.Array.ForEach(itemUIs, (GetChaItemUI u) => { u.Reset(); });

        for (int i = 0; i < items.Length; i++)
        {
            ItemInfo info = items[i];

            // Slots still marked -1 are skipped, so neck or ring with no entry stay reset.
            if (info.index == -1)
                continue;
           
            itemUIs[i].Set(info, true);
        }

        // A relic index of -1 means no relic.
        relics = new ItemInfo();
        relics.index = -1;

        // The relic text is read from the info field set by StartFind.
        if (!string.IsNullOrEmpty(info.relics))
        {
            split1 = info.relics.Split('&');
            string[] split2 = split1[0].Split('|');
            Queue<int> queue = new Queue<int>();


            // Only the first '&' entry is used. Commas are stripped and empty pieces dropped, and
            // the first two numbers are index and level: "7|2|" gives relic 7 at level 2.
            for (int i = 0; i < split2.Length; i++)
            {
                split2[i] = split2[i].Replace(",", string.Empty);
                if (!string.IsNullOrEmpty(split2[i]))
                {
                    queue.Enqueue(int.Parse(split2[i]));
                }
            }

            relics.index = queue.Dequeue();
            relics.lv = queue.Dequeue();
        }

        relicsUI.Init(relics);
        
        mainPlayer.Init(items);
    }

    void ChangeEquip(string collection)
    {
        player.ChangeEquip(items, relics, lv, collection, collectionStr);
    }

    void OnClicked()
    {
        if (string.IsNullOrEmpty(findStr.text))
            return;

        // The coroutine is started by name.
        StartCoroutine("StartFind");
    }

    IEnumerator StartFind()
    {
        WWWForm form = new WWWForm();
        string nick = findStr.text;
        form.AddField("nick", nick);
       
        WWW www = new WWW(url, form);
        yield return www;
        // A null error means the request succeeded; an empty body means no match.
        if (www.error == null)
        {
            if(www.text == string.Empty)
            {
				SingletonMonoBehaviour<UImgr>.Instance.ShowEx(SingletonMonoBehaviour<LanguageMgr>.Instance.GetLanguage("찾지 못했습니다!"));
				yield break;
            }

            // The per-line fields are nick, lv, equips, current pet, '&'-joined pet levels,
            // collection and relics.
            string[] arr1 = { "\n" };
            string[] split1 = www.text.Split(arr1, System.StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < split1.Length; i++)
            {
                string[] split2 = split1[i].Split('%');
                info = new RankingListInfo();
                info.nick = split2[0];
                info.lv = int.Parse(split2[1]);
                info.equips = split2[2];
                info.currpet = int.Parse(split2[3]);

                // -1 means no pet. Otherwise currpet indexes the pet level list: currpet 1 with
                // "3&7&2" gives level 7.
                if (info.currpet != -1)
                {
                    string petstr = split2[4];
                    string[] petstr2 = petstr.Split('&');
                    info.petlv = int.Parse(petstr2[info.currpet]);
                }

                info.collection = split2[5];


                lv = info.lv;

                lvStr.text = string.Format("LV.{0}", info.lv);
                nameStr.text = info.nick;

                info.relics = split2[6];

                // Every line repaints the panel, so after several lines the last one stays shown.
                ConverEquips(info.equips, info.relics);
                ChangeEquip(info.collection);
            }
            SingletonMonoBehaviour<UImgr>.Instance.ShowEx(SingletonMonoBehaviour<LanguageMgr>.Instance.GetLanguage("유저를 찾았습니다!"), Color.white);
            isFind = true;

            // The pet display follows the last parsed line.
            bool hasPet = info.currpet != -1;

            if (!hasPet)
            {
                petinfoUI.Disable();
            }

            petlvStr.enabled = hasPet;
            if (hasPet)
            {
                petlvStr.text = string.Format("{0} LV.{1}", SingletonMonoBehaviour<LanguageMgr>.Instance.GetLanguage("펫"), info.petlv);
                petinfoUI.SetCurrPet(info.currpet, info.petlv);
            }
        }
        else
        {
			SingletonMonoBehaviour<UImgr>.Instance.ShowEx(SingletonMonoBehaviour<LanguageMgr>.Instance.GetLanguage("찾지 못했습니다!"));
        }
    }
}
