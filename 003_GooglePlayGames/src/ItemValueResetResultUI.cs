using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 장비 초기화 결과 UI
/// 수치 비교 및 순차 출력 처리
/// </summary>
public class ItemValueResetResultUI : MonoBehaviour
{
    public GameObject[] aniObj; // 옵션 슬롯 오브젝트들
    public GetChaItemUI itemUI; // 아이템 정보 UI
    public Text prevStr;        // 이전 수치
    public Text currStr;        // 현재 수치
    public GameObject eff;      // 연출용 이펙트

    public Text rangeStr;       // 수치 범위 (e.g. 123~456)

    /// <summary>
    /// 이펙트 초기화
    /// </summary>
    private void OnEnable()
    {
        eff.gameObject.SetActive(false);
    }

    /// <summary>
    /// 이펙트 출력
    /// </summary>
    public void OnClicked() {
        eff.gameObject.SetActive(true);
    }

    /// <summary>
    /// 장비 수치 비교 출력
    /// </summary>
    /// <param name="newinfo">초기화된 장비 정보</param>
    /// <param name="info">이전 장비 정보</param>
    public void Set(ItemInfo newinfo, ItemInfo info)
    {
        // The card shows the old item, not the new one.
        itemUI.Set(info, true); // 이전 정보로 UI 세팅

        System.Array.ForEach(aniObj, (GameObject a) => { a.SetActive(false); });
        StartCoroutine("Animation"); // 순차 출력

        // 비교 수치 표시
        ItemScript script = Singleton<ScriptMgr>.Instance.GetItem(info.parts, info.rating, info.index);
        string str = string.Format("{0} (+{1})", info.value.ToString("N0"), info.lv * script.value);
        prevStr.text = str;
        // The lookup is done again with the new item, and the range below also comes from this
        // table row.
        script = Singleton<ScriptMgr>.Instance.GetItem(newinfo.parts, newinfo.rating, newinfo.index);
        str = string.Format("{0} (+{1})", newinfo.value.ToString("N0"), newinfo.lv * script.value);
        currStr.text = str;

        // 수치 범위 문자열 생성
        if (info.awakening > 0)
        {
            int min = System.Convert.ToInt32(script.min + script.min * 15f * 0.01f);
            int max = System.Convert.ToInt32(script.max + 1f + ((script.max + 1f) * 15f * 0.01f));
            rangeStr.text = string.Format("({0}~{1})", min, max);
        }
        else {
            rangeStr.text = string.Format("({0}~{1})", script.min, script.max + 1f);
        }
    }

    /// <summary>
    /// 수치 슬롯 순차 활성화 애니메이션
    /// </summary>
    IEnumerator Animation() {
        int idx = 0;

        for (int i = 0; i < aniObj.Length; i++) {
            // Slots turn on one at a time, 0.5 seconds apart; calling Set again starts a second
            // coroutine without stopping the first.
            aniObj[idx++].SetActive(true);
            yield return new WaitForSeconds(0.5f); // 0.5초 간격으로 출력
        }
    }
}
