using UnityEngine;

public class CharInfo {
    public int hp;//체력
	/// <summary>
	/// hp is whole while maxHp is a float; FindPlayer sets maxHp from hp after its level bonuses.
	/// </summary>
	public float maxHp;
    public float gold;
    public float hpPer;//헷 추가 퍼센트
    public int att;//공격력
    public float attper;//추가 퍼센트
    public int def;//방어력
    public float defper;//추가 퍼센트
    public float avoid;//회피
    public float penetrate;//방어력 감소
    public float attspd;//공격속도
    public float cri;//크리 증폭 퍼센테이지
    public float crichance;//크리 확률
    public float doubleAtt;//대미지 추가
    public float counter;//반사 확률
    public float dex;
    public float max_damage;
    public float stun_tolerance;
}
