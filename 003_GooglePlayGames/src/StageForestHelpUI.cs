/*
 * Fills the forest help text for Japanese, English or Korean and refreshes it when the language
 * changes.
 */
using UnityEngine;
using UnityEngine.UI;

public class StageForestHelpUI : MonoBehaviour {
	public Text value1;

	void Awake() {
		ChangeLanguage();
		// Subscribed from Awake to OnDestroy, so the text updates even while hidden.
		LanguageMgr.OnChangeLanguage += ChangeLanguage;
	}


	void ChangeLanguage() {
		// Any other language leaves the text unchanged.
		switch (SingletonMonoBehaviour<LanguageMgr>.Instance.type) {
		case LanguageType.JAPANESE:
			value1.text = "■遺物ドロップ\n->攻撃力、防御力、体力\n■ステージごとに2％ずつドロップ率上昇"; break;
		case LanguageType.ENGLISH:
			value1.text = "■ Drops of artifacts \n-> Atk, Def, HP \n ■ Raises the rate of 2% per stage"; break;
		case LanguageType.KOREAN:
			value1.text = "■ 유물 드랍\n-> 공격력, 방어력, 체력\n■ 스테이지마다 2%씩 드랍율 상승"; break;
		}
	}

	void OnDestroy() {
		LanguageMgr.OnChangeLanguage -= ChangeLanguage;
	}
}
