using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using UnityEngine.SocialPlatforms;

/// <summary>
/// 아이템 강화 UI 컨트롤러입니다.
/// 골드 소모, 성공 확률 계산, 수치(LV) 증가를 담당합니다.
/// 캐릭터 스탯에 실제 반영은 <see cref="InvenMgr"/>에서 처리합니다.
/// </summary>
public class AwakingUpgradeUI : SingletonMonoBehaviour<AwakingUpgradeUI> {
	/// <summary>
	/// Drives the item list shown beside this popup; Set and Upgrade are forwarded to it so the
	/// list matches the selected item.
	/// </summary>
	public AwakingInvenMgrUI invenMgrUI;

	public Image goldimage;
	public Text lvStr;
	public Text goldStr;
	public Text percentStr;
	public Text failedStr;
	public Button btn;

	public GameObject maxBtn;

	private ItemInfo info;
	public GetChaItemUI itemUI;
	public GetChaItemUI matitemUI;
	private bool isEquip;
	private int lv;
	public Transform effParent;

	private RewardType rewardType;

	public GameObject failedEff;

	public Button close;
	private int gold;
	private bool isEnrollment;

	private void Awake() {
		close.onClick.AddListener(() => {
			OnClose();
		});

		btn.onClick.AddListener(() => {
			OnClicked();
		});

		Singleton<ScriptMgr>.Instance.LoadItemUpgrade();
	}

	/// <summary>
	/// 강화 팝업 닫기 시 아이템 정렬 및 인벤토리 갱신
	/// </summary>
	private void OnClose() {
		// Re-sorts only the slot of the item last passed to Set, so Set must have run before the
		// popup can be closed.
		SingletonMonoBehaviour<InvenMgr>.Instance.Sort(info.parts);
		SingletonMonoBehaviour<InvenMgrUI>.Instance.Reset();
	}

	/// <summary>
	/// 아이템을 강화 재료로 등록
	/// 강화 시작 조건 충족 체크에 사용
	/// </summary>
	/// <param name="_info"></param>
	public void Enrollment(ItemInfo _info) {
		// Starting an upgrade requires this flag; it is cleared by every Set and by every attempt,
		// so one registered material covers one attempt.
		isEnrollment = true;
		matitemUI.Set(_info, true);
	}


	/// <summary>
	/// 강화 대상 아이템 정보 세팅
	/// 골드 표시, UI 초기화, 비용 계산
	/// </summary>
	/// <param name="_info">강화 대상</param>
	/// <param name="_isEquip">장착 상태 여부 (장착 중인 아이템인지)</param>
	public void Set(ItemInfo _info, bool _isEquip) {
		isEnrollment = false;
		matitemUI.Reset();

		info = _info;
		// The level is cached here and raised locally on success, so later cost lookups use the
		// new level without rereading info.
		lv = info.lv;

		lvStr.text = string.Format("LV {0}", lv);
		isEquip = _isEquip;
		itemUI.Set(info, true);

		Check();

		// Necklaces and rings are paid in the reinforcement currency, all other parts in gold, and
		// the icon follows that choice.
		rewardType = RewardType.GOLD;
		if (info.parts == ItemParts.NECK || info.parts == ItemParts.RING)
		{
			rewardType = RewardType.REINFORCEMENT;
		}

		goldimage.sprite = Util.GetRewardImage(rewardType);

		invenMgrUI.Set(info, _isEquip);
	}

	/// <summary>
	/// 강화 조건 확인
	/// - MAX 레벨 도달 체크
	/// - 골드 소모량, 성공 확률 계산
	/// </summary>
	private void Check() {
		// Level 10 is the cap: the button is disabled and the max marker shown, and cost and rate
		// are not refreshed at the cap.
		bool b = lv >= Define.MAX_ITEM_LV;
		btn.enabled = !b;
		maxBtn.SetActive(b);

		if (!b) {
			// The cost comes from the table row for this rating and current level, so each level
			// has its own price and base rate.
			ItemUpgradeScript script = Singleton<ScriptMgr>.Instance.GetItemUpgrade(info.rating, lv);

			if (info.parts == ItemParts.NECK || info.parts == ItemParts.RING) {
				gold = script.reinforcement;
			} else {
				gold = script.gold;
			}

			percentStr.text = string.Format("강화확률 {0}%", script.percent.ToString("N0"));
			goldStr.text = gold.ToString();
			// Shows the bonus built up by past failures, one point per failure.
			failedStr.text = string.Format("(+{0}%)", info.failed);
		}
	}

	/// <summary>
	/// 강화 실행 및 결과 처리
	/// - 성공 시 LV 증가 및 스탯 반영
	/// - 실패 시 확률 누적 증가
	/// - 성공 시 UI 업데이트 + 이펙트 출력
	/// </summary>
	private void Upgrade() {
		// The list is updated before the roll, so it changes whether the attempt succeeds or
		// fails.
		invenMgrUI.Upgrade();

		isEnrollment = false;
		matitemUI.Reset();

		ItemUpgradeScript script = Singleton<ScriptMgr>.Instance.GetItemUpgrade(info.rating, lv);

		// The failure bonus is added to the table rate; for example 30% with 4 failures rolls at
		// 34%.
		float p = script.percent + info.failed;

		bool b = Util.Rand(p);

		if (!b) {
			failedEff.SetActive(true); // 실패 이펙트 세팅
			SingletonMonoBehaviour<UImgr>.Instance.ShowEx(SingletonMonoBehaviour<LanguageMgr>.Instance.GetLanguage("강화에 실패하였습니다!"));

			if (isEquip) {
				SingletonMonoBehaviour<InvenMgr>.Instance.UpgrdaeFailedEquip(info);
			} else {
				SingletonMonoBehaviour<InvenMgr>.Instance.UpgrdaeFailedInven(info);
			}

			// The counter is raised after the inventory call, so that call still receives the old
			// failure count.
			++info.failed;

			failedStr.text = string.Format("(+{0}%)", info.failed);
		} else {
            // - 성공 시 LV 증가 및 스탯 반영
            ++lv;
            lvStr.text = string.Format("LV {0}", lv);
            // Check runs after the level increase so cost, rate and max state show the next level,
            // including the level 10 cap.
            Check();

            // - 실패 누적 확률 초기화
            info.failed = 0;
            failedStr.text = string.Format("(+{0}%)", info.failed);

			SingletonMonoBehaviour<AudioMgr>.Instance.EffectPlay("itemGet");
			SingletonMonoBehaviour<UImgr>.Instance.ShowEx(SingletonMonoBehaviour<LanguageMgr>.Instance.GetLanguage("강화에 성공하였습니다!"), Color.green);

			if (isEquip) {
				SingletonMonoBehaviour<InvenMgr>.Instance.UpgrdaeEquip(info);
				// Equipped gear is read back from the equip slot after the upgrade, so the refresh
				// shows the stored item.
				SingletonMonoBehaviour<EquipMgrUI>.Instance.Upgrade(SingletonMonoBehaviour<InvenMgr>.Instance.equips[(int)info.parts]);
				SingletonMonoBehaviour<MainUI>.Instance.Upgrade();
			} else {
				SingletonMonoBehaviour<InvenMgr>.Instance.UpgrdaeInven(info);
				// Unequipped items are looked up by slot and then by id in the inventory.
				SingletonMonoBehaviour<InvenMgrUI>.Instance.Upgrade(SingletonMonoBehaviour<InvenMgr>.Instance.invens[(int)info.parts][info.id]);
			}

			//파티클 이펙트 출력
			SingletonMonoBehaviour<EffectMgr>.Instance.Launch(EffDefine.UPGRADE, effParent);
			Social.ReportProgress("ACHIEVEMENT_ID_PLACEHOLDER", 100, success => { });
		}

		// Counted for quests on every attempt, whether it succeeds or fails.
		Singleton<QuestMgr>.Instance.Add(QuestType.ITEM_UPGRADE, 1);
    }

	/// <summary>
	/// 강화 버튼 클릭 시 호출
	/// 재료 확인 → 골드 소모 → 강화 실행
	/// </summary>
	private void OnClicked() {
		#region 강화에 필요한 재료가 있는지 체크
		/*
		 * 강화 재료 아이템을 등록했는지 체크하는 로직
		 */
		if (!isEnrollment)
		{
			SingletonMonoBehaviour<UImgr>.Instance.ShowEx(SingletonMonoBehaviour<LanguageMgr>.Instance.GetLanguage("강화 재료가 없습니다!"));
			return;
		}
		#endregion

		ItemUpgradeScript script = Singleton<ScriptMgr>.Instance.GetItemUpgrade(info.rating, lv);

		// Currency is spent here, before the roll, so a failed attempt still costs the full price.
		if (!Util.UseGoldRewardType(gold, rewardType)) {
			SingletonMonoBehaviour<UImgr>.Instance.ShowEx(SingletonMonoBehaviour<LanguageMgr>.Instance.GetLanguage("골드가 부족합니다!"));
			return;
		}

		Upgrade();
	}
}
