/*
 * Blocks a button until the player reaches level 60 and shows the unlock level otherwise; level 59
 * is refused and 60 passes.
 */
using UnityEngine;

public class LegendBossLockUI : ButtonOnOffLockUI {
	int locklv = 60;
	public override bool IsValid () {
		int lv = Singleton<LvMgr>.Instance.lv;
		if (lv < locklv) {
			string str = string.Format(SingletonMonoBehaviour<LanguageMgr>.Instance.GetLanguage("{0}레벨에 오픈"), locklv);
			SingletonMonoBehaviour<UImgr>.Instance.ShowEx(str);
			return false;
		}
		return true;
	}
}
