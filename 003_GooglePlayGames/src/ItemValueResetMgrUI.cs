using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 장비 옵션 초기화 매니저
/// 재화 차감 → 옵션 재설정 → UI 갱신까지 처리합니다.
/// </summary>
public class ItemValueResetMgrUI : MonoBehaviour
{
    public ItemValueResetUI resetUI;       // 초기화 버튼 UI
    public ItemValueResetResultUI resultUI; // 결과 표시 UI

    private int gold;                      // 필요한 재화
    public Text goldStr;                   // 골드 텍스트
    public Button btn;                     // 확인 버튼
    public Button close;                   // 닫기 버튼

    private ItemInfo info;                 // 현재 장비 정보
    private ItemInfo newinfo;              // 초기화 후 새 장비 정보
    private bool isEquip;                  // 장착 중인지 여부
    private bool isFirst;                  // 첫 번째 단계인지 여부

    public Image white;                    // 연출용 화이트 이미지

    /// <summary>
    /// 초기화: 버튼 리스너 등록
    /// </summary>
    private void Awake()
    {
        btn.onClick.AddListener(() =>
        {
            OnClicked();
        });

        // Loaded here because Set reads the reset price from the upgrade table.
        Singleton<ScriptMgr>.Instance.LoadItemUpgrade(); // 강화 비용 테이블 불러오기
    }

    /// <summary>
    /// 하얗게 번쩍이는 효과 실행
    /// </summary>
    private void ActiveWhite() {
        white.enabled = true;
        Invoke("DeActiveWhite", 0.1f);
    }

    /// <summary>
    /// 화이트 효과 해제
    /// </summary>
    private void DeActiveWhite() {
        white.enabled = false;
    }

    /// <summary>
    /// UI 활성화 시 초기화
    /// </summary>
    private void OnEnable()
    {
        // The first click plays the reset panel's effect and later clicks play the result panel's,
        // since both panels use the same button.
        isFirst = true;

        resetUI.gameObject.SetActive(true);   // reset UI 활성화
        resultUI.gameObject.SetActive(false); // 결과 UI 숨김

        close.gameObject.SetActive(true);     // 닫기 버튼 활성화
    }

    /// <summary>
    /// 확인 버튼 클릭 처리
    /// </summary>
    private void OnClicked()
    {
        // Paid in diamonds every time, including repeated rerolls of the same item.
        if (!Util.UseGoldRewardType(gold, RewardType.DIA)) { return; } // 다이아 차감 체크

        if (isFirst)
        {
            resetUI.OnClicked(); // 초기화 버튼 연출
        }
        else {
            resultUI.OnClicked(); // 결과 확인 연출
        }

        isFirst = false;

        Invoke("Result", 2f); // 2초 후 결과 처리

        SingletonMonoBehaviour<AudioMgr>.Instance.EffectPlay("resetoption");

        btn.gameObject.SetActive(false);
        close.gameObject.SetActive(false);
    }

    /// <summary>
    /// 결과 처리 (재초기화)
    /// </summary>
    private void Result()
    {
        SingletonMonoBehaviour<AudioMgr>.Instance.EffectPlay("itemGet");
        ActiveWhite();

        btn.gameObject.SetActive(true);
        close.gameObject.SetActive(true);

        resetUI.gameObject.SetActive(false); // reset UI 숨김
        ItemScript script = Singleton<ScriptMgr>.Instance.GetItem(info.parts, info.rating, info.index);
        // The new values go into a copy so the result panel can compare them with the old ones.
        newinfo = new ItemInfo(info);

        // Necklaces and rings use an upper bound of max, while other gear uses max+1, so the
        // ranges are not alike.
        if (info.parts == ItemParts.NECK || info.parts == ItemParts.RING)
        {
            // 악세사리는 min~max 범위에서 랜덤
            newinfo.value = Util.Rand(script.min, script.max);
        }
        else if (info.awakening > 0) {
            int min = System.Convert.ToInt32(script.min + script.min * 15f * 0.01f);
            int max = System.Convert.ToInt32(script.max + 1f + ((script.max + 1f) * 15f * 0.01f));
            newinfo.value = Util.Rand(min, max);
        }
        else {
            // 일반 장비는 기본값 범위에서 랜덤
            newinfo.value = Util.Rand(script.min, script.max + 1f);
        }

        if (isEquip)
        {
            SingletonMonoBehaviour<InvenMgr>.Instance.ResetValueEquip(newinfo);
            SingletonMonoBehaviour<MainUI>.Instance.Upgrade();
            SingletonMonoBehaviour<EquipMgrUI>.Instance.ResetOption(newinfo.parts);
        }
        else {
            SingletonMonoBehaviour<InvenMgr>.Instance.ResetValueInven(newinfo);
        }

        resultUI.gameObject.SetActive(true);
        resultUI.Set(newinfo, info);

        // The next reroll starts from the new values, so the previous column always shows the
        // latest result.
        info = newinfo;
    }

    /// <summary>
    /// UI 초기 세팅 (장비, 재화)
    /// </summary>
    /// <param name="_info">장비 정보</param>
    /// <param name="_isEquip">장착 여부</param>
    public void Set(ItemInfo _info, bool _isEquip) {
        info = new ItemInfo(_info);
        isEquip = _isEquip;

        resetUI.Set(info);

        // The reset price is taken from the level 0 row for the rating, so it never depends on the
        // item's level.
        ItemUpgradeScript script = Singleton<ScriptMgr>.Instance.GetItemUpgrade(info.rating, 0);
        gold = script.reset;
        goldStr.text = gold.ToString();
    }
}
