/*
 * Button that buys a relic draw for diamonds after a confirm dialog. On click it checks relic
 * space, but only for the RELICS type, then pushes a dialog. If confirmed, the dialog's callback
 * charges dia and then grants either one random relic or a random count of one relic material, and
 * shows the gained item.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class GetChaRelicsBtnUI : MonoBehaviour {

	public Text titleStr;
	public RewardType type;
	public Text diaStr;
	public int dia;

	private Button btn;

	private int max;

	private void Awake(){
        btn =  GetComponent<Button> ();
		btn.onClick.AddListener (() => {
			OnClicked();
		});
		// max is the relic script count, and it is passed to Util.Rand as the upper bound for both
		// reward indices.
		max = Singleton<ScriptMgr>.Instance.GetRelicsScript ().Count;
		diaStr.text = dia.ToString ();
	}

	private void OnClicked(){
		// Only RELICS needs free relic space; MAKING_RELICS adds materials, so it skips this
		// check.
		if (type == RewardType.RELICS && !SingletonMonoBehaviour<InvenMgr>.Instance.IsValidRelicsInven (1)) {
			SingletonMonoBehaviour<UImgr>.Instance.ShowEx (SingletonMonoBehaviour<LanguageMgr>.Instance.GetLanguage("공간이 부족합니다"));
			return;
		}

		Action<bool> func = delegate(bool yn) {
			if(yn){
				// Charging happens only after confirmation, and if it fails, no sound plays and
				// nothing is granted.
				if(!Util.UseGoldRewardType(dia, RewardType.DIA))
					return;
				SingletonMonoBehaviour<AudioMgr>.Instance.OnButtonClicked();
				switch(type){
				case RewardType.RELICS:
					int i = Util.Rand(0, max);
					SingletonMonoBehaviour<InvenMgr>.Instance.GetRelics(i);
					Sprite sp =Singleton<ScriptMgr>.Instance.GetSprite(Singleton<ScriptMgr>.Instance.GetMakingRelicsScript()[i].image, SpritesType.SPRITES);
                    SingletonMonoBehaviour<UImgr>.Instance.ShowGetItem(sp, 1);
					break;
				case RewardType.MAKING_RELICS:
					int r = Util.Rand (0, max);
					// The material amount is a fresh Util.Rand(20, 41) roll, passed to both the
					// inventory and the popup so they agree.
					int count = Util.Rand (20, 41);
					SingletonMonoBehaviour<InvenMgr>.Instance.AddMaterialRelics (r, count);
					Sprite sp1 =Singleton<ScriptMgr>.Instance.GetSprite (Singleton<ScriptMgr>.Instance.GetRelicsScript()[r].image, SpritesType.SPRITES);
                    SingletonMonoBehaviour<UImgr>.Instance.ShowGetItem(sp1, count);
					break;
				}
			}else{
				
			}
		};

		DialogDataConfirm data = new DialogDataConfirm(SingletonMonoBehaviour<LanguageMgr>.Instance.GetLanguage (titleStr.text), SingletonMonoBehaviour<LanguageMgr>.Instance.GetLanguage("뽑기 하시겠습니까?"), func);
		DialogManager.Instance.Push (data);
	}

}
