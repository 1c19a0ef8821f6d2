using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 장비 각성 UI 매니저입니다.
/// 각성은 재화 소모 + 수치 재설정 방식으로 처리되며,
/// 보정치 및 이펙트, 인벤토리 갱신까지 담당합니다.
/// </summary>
public class ItemAwakingUI : MonoBehaviour
{
    public Text goldStr;        // 골드 소모량 표시 텍스트
    public Button btn;          // 각성 진행 버튼

    private ItemInfo info;      // 각성 중인 장비 정보(임시 복사본)
    private bool isEquip;       // 장착 여부 구분 (장착/미장착)
    /// <summary>
    /// Awakening has a fixed price that does not depend on the item's rating or level.
    /// </summary>
    private int gold = 3000;    // 각성에 필요한 재화 (기본값: 3,000)

    public Image white;          // 번쩍이는 이펙트 등 사용할 배경 이미지
    public GetChaItemUI itemUI;  // 메인 아이템 카드 UI (등급 배경 등)
    public Text rangeStr;        // 수치 범위 텍스트 ("(최소~최대)")
    public Text valueStr;        // 현재 수치 텍스트 ("1234 (+5)")

    public GameObject eff;           // 각성 진행 중 사용되는 연출 파티클
    public GameObject particle;    // 각성 후 성공 시 출력되는 이펙트

    /// <summary>
    /// 초기화: 버튼 리스너 및 기본 골드 표시 설정
    /// </summary>
    private void Awake()
    {
        btn.onClick.AddListener(() =>
        {
            OnClicked();
        });

        goldStr.text = gold.ToString(); // 골드 소모량 표시
    }

    private void OnEnable()
    {
        eff.gameObject.SetActive(false);
        btn.gameObject.SetActive(true);
    }

    /// <summary>
    /// 잠시 화면을 하얗게 만드는 연출용
    /// </summary>
    private void ActiveWhite()
    {
        white.enabled = true;
        // The flash lasts 0.1 seconds; calling this again before then sets up a second hide call.
        Invoke("DeActiveWhite", 0.1f); // 0.1초 뒤 자동 비활성화
    }

    /// <summary>
    /// 흰 이펙트 해제
    /// </summary>
    private void DeActiveWhite()
    {
        white.enabled = false;
    }

    /// <summary>
    /// 각성 버튼 클릭 시 호출
    /// 재화 차감 → 파티클 연출 → 2초 후 결과 처리
    /// </summary>
    private void OnClicked()
    {
        // Paid in the reinforcement currency; when the balance is short nothing happens and no
        // message is shown.
        if (!Util.UseGoldRewardType(gold, RewardType.REINFORCEMENT)) { return; }

        // The result is applied 2 seconds later while the effect plays; the button is hidden so it
        // cannot be pressed twice.
        Invoke("Result", 2f);

        SingletonMonoBehaviour<AudioMgr>.Instance.EffectPlay("resetoption");

        btn.gameObject.SetActive(false);
        eff.gameObject.SetActive(true);
    }

    /// <summary>
    /// 각성 결과 반영
    /// 스탯 재설정 → 인벤토리 갱신 → 메인 갱신
    /// </summary>
    private void Result()
    {
        SingletonMonoBehaviour<UImgr>.Instance.ShowEx(SingletonMonoBehaviour<LanguageMgr>.Instance.GetLanguage("각성이 성공하였습니다!"), Color.white);

        eff.gameObject.SetActive(false);
        particle.gameObject.SetActive(true);
        SingletonMonoBehaviour<AudioMgr>.Instance.EffectPlay("itemGet");
        ActiveWhite();

        ItemScript script = Singleton<ScriptMgr>.Instance.GetItem(info.parts, info.rating, info.index);
        // A fresh copy is made so the changed value does not alter the object handed to Set or the
        // caller.
        info = new ItemInfo(info);

        // Necklaces and rings reroll within the plain table range and get no 15% boost.
        if (info.parts == ItemParts.NECK || info.parts == ItemParts.RING)
        {
            // 반지/목걸이는 기본 최소~최대 범위에서 재설정
            info.value = Util.Rand(script.min, script.max);
            valueStr.text = info.value.ToString("N0");
        }
        else
        {
            // 일반 장비: 최소/최대값에 15% 보정 적용
            int min = System.Convert.ToInt32(script.min + script.min * 15f * 0.01f);
            int max = System.Convert.ToInt32(script.max + 1f + ((script.max + 1f) * 15f * 0.01f));
            info.value = Util.Rand(min, max);

            valueStr.text = string.Format("{0}", info.value.ToString("N0"));
        }

        if (isEquip)
        {
            // The 1 passed here marks a normal awakening; the legendary screen passes 2.
            SingletonMonoBehaviour<InvenMgr>.Instance.UpgradeAwakingEquip(info, (int)ItemAwakeningType.AWAKENING);
            SingletonMonoBehaviour<EquipMgrUI>.Instance.Equip(SingletonMonoBehaviour<InvenMgr>.Instance.equips[(int)info.parts]);
        }
        else
        {
            SingletonMonoBehaviour<InvenMgr>.Instance.UpgradeAwakingInven(info, (int)ItemAwakeningType.AWAKENING);
            SingletonMonoBehaviour<InvenMgrUI>.Instance.Equip(SingletonMonoBehaviour<InvenMgr>.Instance.invens[(int)info.parts][info.id]);
        }

        SingletonMonoBehaviour<MainUI>.Instance.Upgrade();
    }

    /// <summary>
    /// 각성 정보 갱신: UI 카드 및 수치 정보 설정
    /// </summary>
    /// <param name="_info">표시할 아이템 정보</param>
    /// <param name="_isEquip">장착 여부</param>
    public void Set(ItemInfo _info, bool _isEquip)
    {
        particle.gameObject.SetActive(false); // 이전 이펙트 제거

        info = new ItemInfo(_info);           // 원본 참조 방지 위해 복사
        isEquip = _isEquip;                   // 장착 상태 저장

        itemUI.Set(info, true);               // 카드 UI 반영

        ItemScript script = Singleton<ScriptMgr>.Instance.GetItem(info.parts, info.rating, info.index);

        // The bracket shows the upgrade bonus, level times the table's per-level value.
        string str = string.Format("{0} (+{1})", info.value.ToString("N0"), info.lv * script.value);
        valueStr.text = str;

        if (info.parts == ItemParts.NECK || info.parts == ItemParts.RING)
        {
            rangeStr.text = string.Format("({0}~{1})", script.min, script.max);
        }
        else {
            int min = System.Convert.ToInt32(script.min + script.min * 15f * 0.01f);
            int max = System.Convert.ToInt32(script.max + 1f + ((script.max + 1f) * 15f * 0.01f));
            rangeStr.text = string.Format("({0}~{1})", min, max);
        }
    }
}
