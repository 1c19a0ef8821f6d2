/*
 * Slot view for one relic ItemInfo. Init and Set draw the icon and the +level text, while SetImage
 * and Upgrade refresh only parts of it. A click sends the stored info to UImgr's relic info view.
 */
using UnityEngine;
using UnityEngine.UI;

public class GetChaRelicsUI : MonoBehaviour {

	public Image image;
	private bool isEquip;
	private Button btn;

	private ItemInfo info;

	public Text lvStr;

	private MakingItemScript script;

	private void Awake(){
		btn = GetComponent<Button> ();
		if (btn != null) {
			btn.onClick.AddListener (() => {
				OnClicked ();
			});
			// The button starts disabled until Init or Set sees a real relic, and it may be
			// absent, so every use is null-checked.
			btn.enabled = false;
		}
	}

	private void OnClicked(){
        SingletonMonoBehaviour<UImgr>.Instance.SetRelicsItemInfo(info);
	}

	public void Upgrade(ItemInfo _info){
		info = _info;
		lvStr.text = string.Format ("+{0}", info.lv);
	}

	public void Init(ItemInfo _info){
		info = _info;
		if (btn != null)
			btn.enabled = info.index != -1;
		Set (info);
	}

	public void SetImage(ItemInfo _info){
		info = _info;
		lvStr.text = string.Format ("+{0}", info.lv);
		// Unlike Set, SetImage leaves the image as it was when index is -1.
		if (info.index != -1) {
			image.color = Color.white;
			script = Singleton<ScriptMgr>.Instance.GetMakingRelicsScript()[info.index];
			image.sprite = Singleton<ScriptMgr>.Instance.GetSprite(script.image, SpritesType.SPRITES);
		} 
	}

	public void Set(ItemInfo _info){
		info = _info;
		image.enabled = true;
		lvStr.text = string.Format ("+{0}", info.lv);
		if (btn != null)
			btn.enabled = info.index != -1;
		// Index -1 marks an empty slot: the image turns grey, and unless isEquip is true the level
		// text is cleared and the image hidden.
		if (info.index == -1) {
			image.color = Color.grey;
			if (!isEquip) {
				lvStr.text = string.Empty;
				image.enabled = false;
			}
			return;
		}
		image.color = Color.white;
		image.transform.localScale = Vector3.one;
		script = Singleton<ScriptMgr>.Instance.GetMakingRelicsScript()[info.index];
		image.sprite = Singleton<ScriptMgr>.Instance.GetSprite(script.image, SpritesType.SPRITES);
	}

}
