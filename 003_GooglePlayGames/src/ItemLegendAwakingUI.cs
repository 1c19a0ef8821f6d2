using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 전설 각성 UI 컨트롤러입니다.
/// 재료 소모, 성공 확률, 강화 수치 재계산 및 전설 전용 보정 방식 적용.
/// 실제 저장 및 스탯 반영은 <see cref="InvenMgr"/>에서 처리됩니다.
/// </summary>
public class ItemLegendAwakingUI : MonoBehaviour
{
    public Text goldStr;     // 골드 표시 텍스트
    public Button btn;       // 각성 실행 버튼

    private ItemInfo info;   // 각성 대상 장비 정보 복사본
    private bool isEquip;    // 현재 장착 상태 여부

    public Image white;      // 번쩍임 연출용 하얀 이미지
    public GetChaItemUI itemUI;             // 장비 카드 UI

    public Text currValueStr;   // 현재 수치 표시용
    public Text legendValueStr; // 전설로 변경된 수치 표시용

    public GameObject eff;                // 각성 중 연출 파티클

    public GameObject failedEff;              // 실패 시 출력할 이펙트 오브젝트
    /// <summary>
    /// The amount of the material is checked, but exactly one is always taken no matter what this
    /// value is.
    /// </summary>
    private int gold = 1;               // 전설 각성에 필요한 재료 수량

    /// <summary>
    /// 초기화: 버튼 클릭 리스너 설정 및 필요 수량 표시
    /// </summary>
    private void Awake()
    {
        btn.onClick.AddListener(() =>
        {
            OnClicked();
        });

        goldStr.text = gold.ToString(); // 필요 수량 표시
    }

    private void OnEnable()
    {
        Reset();
    }

    /// <summary>
    /// 상태 초기화: 이펙트, 버튼 비활성화 상태 복원
    /// </summary>
    private void Reset()
    {
        eff.gameObject.SetActive(false);
        btn.gameObject.SetActive(true);
    }

    /// <summary>
    /// 하얗게 번쩍이는 이펙트 실행
    /// </summary>
    private void ActiveWhite()
    {
        white.enabled = true;
        // 0.1초 후 자동 비활성화
        Invoke("DeActiveWhite", 0.1f); 
    }

    /// <summary>
    /// 화이트 이펙트 비활성화
    /// </summary>
    private void DeActiveWhite()
    {
        white.enabled = false;
    }

    /// <summary>
    /// 각성 버튼 클릭 시 호출됨
    /// 보유량 체크 → 이펙트 → 성공/실패 판정
    /// </summary>
    private void OnClicked()
    {
        // 전설 각성 재료 보유량 확인
        System.Numerics.BigInteger count = SingletonMonoBehaviour<InvenMgr>.Instance.GetMakingItems(4);

        if (count < gold) { return; }

        // The material is used up before the roll, so it is lost even when the conversion fails.
        SingletonMonoBehaviour<InvenMgr>.Instance.AddMakingItems(4, -1); // 전설 각성 재료 1개 소진
        SingletonMonoBehaviour<AudioMgr>.Instance.EffectPlay("resetoption");

        btn.gameObject.SetActive(false);
        eff.gameObject.SetActive(true);

        // Decided right away with a 3% chance; only the visible result waits 2 seconds.
        bool b = Util.Rand(Define.LEGEND_PERCENT);

        if (b)
        {
            Invoke("Successed", 2f);
        }
        else
        {
            Invoke("Failed", 2f);
        }
    }

    /// <summary>
    /// 성공 시 호출되는 처리 함수
    /// </summary>
    private void Successed()
    {
        Result(); // 공통 결과 처리 연출 함수 호출
    }

    /// <summary>
    /// 실패 시 연출 처리 후 상태 초기화
    /// </summary>
    private void Failed()
    {
        // On failure nothing about the item changes; only the effect plays and the button comes
        // back.
        failedEff.SetActive(true); // 실패 이펙트 활성화

        Reset(); // 전설 각성 UI 초기화
    }

    /// <summary>
    /// 공통 결과 처리: 성공 연출, 강화 수치 재계산, 저장 및 UI 갱신
    /// </summary>
    private void Result() {
        SingletonMonoBehaviour<UImgr>.Instance.ShowEx(SingletonMonoBehaviour<LanguageMgr>.Instance.GetLanguage("전설 변환에 성공하였습니다!"), Color.white);
        eff.gameObject.SetActive(false);
        SingletonMonoBehaviour<AudioMgr>.Instance.EffectPlay("itemGet");
        ActiveWhite(); // 성공 연출

        ItemScript script = Singleton<ScriptMgr>.Instance.GetItem(info.parts, info.rating, info.index);
        info = new ItemInfo(info);

        if (info.parts == ItemParts.NECK || info.parts == ItemParts.RING)
        {
            // 반지/목걸이는 최대치에 15% 추가 부여
            int value = System.Convert.ToInt32(script.max + script.max * 15f * 0.01f);
            info.value = value;
        }
        else {
            // 일반 장비는 현재 LV 반영 후, 추가 상승치 15% 적용
            int value = System.Convert.ToInt32(script.max + info.lv * script.value);
            value += System.Convert.ToInt32(value * 15 * 0.01f); // +15%

            info.value = value;
        }

        if (isEquip)
        {
            SingletonMonoBehaviour<InvenMgr>.Instance.UpgradeAwakingEquip(info, (int)ItemAwakeningType.LEGEND); // mode 2 = 전설 각성
            SingletonMonoBehaviour<EquipMgrUI>.Instance.Equip(SingletonMonoBehaviour<InvenMgr>.Instance.equips[(int)info.parts]);
            // Only equipped gear reapplies stats for the slot; a helmet also redraws the
            // character's face.
            SingletonMonoBehaviour<InvenTotalMgr>.Instance.EquipApply(info.parts);

            if (info.parts == ItemParts.HELMET) {
                SingletonMonoBehaviour<MainCharFaceUI>.Instance.SetHelmet();
            }
        }
        else {
            SingletonMonoBehaviour<InvenMgr>.Instance.UpgradeAwakingInven(info, (int)ItemAwakeningType.LEGEND);
            SingletonMonoBehaviour<InvenMgrUI>.Instance.Equip(SingletonMonoBehaviour<InvenMgr>.Instance.invens[(int)info.parts][info.id]);
        }

        SingletonMonoBehaviour<MainUI>.Instance.Upgrade();
        // The card is redrawn with the new value, which the preview in Set had only predicted.
        itemUI.Set(info, true);
    }

    /// <summary>
    /// 입력받은 장비 정보 세팅
    /// </summary>
    /// <param name="_info">대상 장비</param>
    /// <param name="_isEquip">장착 여부</param>
    public void Set(ItemInfo _info, bool _isEquip)
    {
        info = new ItemInfo(_info);
        isEquip = _isEquip;

        itemUI.Set(info, true);

        ItemScript script = Singleton<ScriptMgr>.Instance.GetItem(info.parts, info.rating, info.index);

        int val = System.Convert.ToInt32(info.lv * script.value);
        string str = string.Format("{0} {1}(+{2})", Util.GetAbilityName(script.type), info.value.ToString("N0"), val);
        currValueStr.text = str;

        // The preview runs the same formula as Result on a copy, so the two must be changed
        // together.
        ItemInfo temp = new ItemInfo(info);
        if ( temp.parts == ItemParts.NECK || temp.parts == ItemParts.RING)
        {
            int value = System.Convert.ToInt32(script.max + script.max * 15f * 0.01f);
            temp.value = value;

            str = string.Format("{0} {1}", Util.GetAbilityName(script.type), temp.value.ToString("N0"));
            legendValueStr.text = str;
        }
        else {
            int value = System.Convert.ToInt32(script.max + info.lv * script.value);
            value += System.Convert.ToInt32(value * 15 * 0.01f); // +15%

            temp.value = value;

            str = string.Format("{0} {1}", Util.GetAbilityName(script.type), temp.value.ToString("N0"));
            legendValueStr.text = str;
        }
    }
}
