/*
 * Shows one material that a recipe needs, as an icon and a "need/owned" count that turns red when
 * fewer are owned than needed. Pressing it opens the screen for getting that material. Set must
 * run before IsValid, Use or a press, since they read script and need. Reset hides the icon and
 * count until the next Set turns them back on.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Numerics;

public class MakingMatUI : MonoBehaviour
{
    public Image image;
    public Text countStr;
    MaterialScript script;

    int need;

    private void Awake()
    {
        // Needs an EventTrigger on the same object; the entry fires on PointerDown, so the press
        // acts without waiting for release.
        var evtrg = GetComponent<UnityEngine.EventSystems.EventTrigger>();
        var entry = new UnityEngine.EventSystems.EventTrigger.Entry();
        entry.eventID = UnityEngine.EventSystems.EventTriggerType.PointerDown;
        entry.callback.AddListener((data) => { OnPointerClickDelegate((UnityEngine.EventSystems.PointerEventData)data); });
        evtrg.triggers.Add(entry);
    }


    public void OnPointerClickDelegate(UnityEngine.EventSystems.PointerEventData data)
    {
        OnClicked();
    }
    void OnClicked()
    {
        SingletonMonoBehaviour<UImgr>.Instance.ShowMatGetStage(script);
    }

    public bool IsValid(int multi = 1)
    {
        BigInteger count = SingletonMonoBehaviour<InvenMgr>.Instance.GetMaterial(script.index);
        // Example: need 3, multi 2 and 5 owned gives 5 >= 6, which is false.
        return count >= need * multi;
    }

    public void Set(MaterialScript _script, int _need)
    {
        need = _need;
        image.enabled = true;
        countStr.enabled = true;
        script = _script;
        image.sprite = Singleton<ScriptMgr>.Instance.GetSprite(script.image, SpritesType.SPRITES);
        BigInteger count = SingletonMonoBehaviour<InvenMgr>.Instance.GetMaterial(_script.index);
        countStr.text = string.Format("{0}/{1}", need, count);
        countStr.color = need > count ? Color.red : Color.white;
    }

    public void Use(int multi)
    {
        // Subtracts need times multi from the inventory, then re-reads the count so the text shows
        // the new balance.
        SingletonMonoBehaviour<InvenMgr>.Instance.AddMaterial(script.index, -need * multi);
        BigInteger count = SingletonMonoBehaviour<InvenMgr>.Instance.GetMaterial(script.index);
        countStr.text = string.Format("{0}/{1}", need, count);
        countStr.color = need > count ? Color.red : Color.white;
    }

    public void Reset()
    {
        image.enabled = false;
        countStr.enabled = false;
    }
}
