using UnityEngine;

/// <summary>
/// The rules of one kind of fight. GameMgr makes the mode GameOption.mode names and calls Init; the
/// mode spawns the enemies of each round (NextInit), starts the fight (GameStart) and decides
/// between Clear and Failed when a side dies.
/// </summary>
public class BaseGameMode : MonoBehaviour
{
	public GameModeType mode;

	public virtual void Init()
	{
	}

	public virtual void NextInit()
	{
	}

	/// <summary>
	/// The round begins: the ready panel goes away.
	/// </summary>
	public virtual void GameStart()
	{
		UImgr.Instance.readyUI.gameObject.SetActive(false);
	}

	/// <summary>
	/// The fight is over: nobody attacks any more.
	/// </summary>
	public virtual void Clear()
	{
		GameMgr.Instance.GameEnd();
	}

	public virtual void Failed()
	{
		GameMgr.Instance.GameEnd();
	}

	public virtual void PlayerDie(BaseCharacter player)
	{
	}

	public virtual void NpcDie(BaseCharacter npc)
	{
	}

	/// <summary>
	/// The ranked player fought, for the modes that fight one.
	/// </summary>
	public virtual RankingListInfo GetNpcInfo()
	{
		return null;
	}

	/// <summary>
	/// A pet for owner at point; GameMgr starts and stops it with the fight.
	/// </summary>
	protected void SpawnPet(Transform point, BaseCharacter owner, int index, int lv)
	{
		GameObject obj = ObjectPoolMgr.Instance.GetPet();
		Pet pet = obj.GetComponent<Pet>();
		pet.transform.position = point.position;
		pet.transform.localRotation = point.localRotation;
		pet.Initialize(owner, index, lv);
	}
}
