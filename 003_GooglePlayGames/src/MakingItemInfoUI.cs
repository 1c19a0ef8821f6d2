/*
 * Displays a making item's sprite, looked up from the script's image name, and its name.
 */
using UnityEngine;
using UnityEngine.UI;


public class MakingItemInfoUI : MonoBehaviour
{
    public Image image;
    public Text nameStr;

    public void Set(MakingItemScript script)
    {
        image.sprite = Singleton<ScriptMgr>.Instance.GetSprite(script.image, SpritesType.SPRITES);
        nameStr.text = script.name;
    }
}
