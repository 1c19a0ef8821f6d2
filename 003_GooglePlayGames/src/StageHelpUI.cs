/*
 * Writes the normal-stage help text, which explains each round's rewards and the ticket effect, in
 * Japanese, English or Korean. It rewrites the text when the language changes.
 */
using UnityEngine;
using UnityEngine.UI;

public class StageHelpUI : MonoBehaviour {
    public Text value1;
    public Text value2;

    void Awake() {
        ChangeLanguage();
        // Subscribed for the component's whole lifetime, from Awake to OnDestroy, so hidden
        // instances still update.
        LanguageMgr.OnChangeLanguage += ChangeLanguage;
    }

    void ChangeLanguage() {
        // Only these three languages are handled; any other leaves both labels as they were.
        switch (SingletonMonoBehaviour<LanguageMgr>.Instance.type) {
        case LanguageType.JAPANESE:
            // Pieces are joined with \n so each round and its reward sit on separate lines.
            value1.text = "■1ラウンド\n" +
                                " - >ゴールドマン獲得\n" +
                             "■2ラウンド\n" +
                                " - >ゴールド+各種材料\n" +
                             "■3ラウンド\n" +
                                " - >材料獲得時x2倍\n" +
                                " - >経験値x1.5倍";

            // The ticket section states that a ticket applies the round 3 rewards.
            value2.text = "■討伐巻使用\n" +
                                " - >3ラウンド適用";
            break;
        case LanguageType.ENGLISH:
            value1.text = "■ Round 1\n" +
                                "-> Gold acquisition\n" +
                              "■ Round 2\n" +
                                "-> Gold + various materials\n" +
                              "■ Round 3\n" +
                                "-> x2 times for material acquisition\n" +
                                "->x1.5 times for experience";

            value2.text = "■ free pass ticket\uFEFF\uFEFF\n" +
                                "-> 3 rounds applied";
            break;
        case LanguageType.KOREAN:
            value1.text = "■ 1라운드\n" +
                               "-> 골드만 획득\n" +
                            "■ 2라운드\n" +
                               "->골드+각종 재료\n" +
                            "■ 3라운드\n" +
                               "->재료 획득시x2배\n" +
                               "->경험치x1.5배";

            // The Korean ticket text has an extra drop-rate section that the other two languages
            // lack.
            value2.text = "■ 토벌권 사용\n" +
                                 "->3라운드 적용\n" +
                              "■ 강화주문서 드랍 확률\n" +
                                 "->죽은자들의 무덤->0.13%";
            break;
        }
    }

    void OnDestroy() {
        LanguageMgr.OnChangeLanguage -= ChangeLanguage;
    }
}
