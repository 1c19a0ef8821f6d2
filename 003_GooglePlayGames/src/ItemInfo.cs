using System;
using RuntimeTableData;
using UnityEngine;

/// <summary>
/// 아이템 정보
/// </summary>
[Serializable]
public class ItemInfo
{
    public int id;          //아이템 id ( EquipData 테이블의 ID 값 )
    public int index;       //아이템 인덱스
    public ItemParts parts; //파츠
    public ItemRating rating;   //등급
    public float value;     //수치
    public int lv;          //강화레벨
    public int failed;      //실패회수
    public int add1;        //옵션/스킬1
    public int awakening;   //각성 단계
    public int add2;        //옵션/스킬2
    public bool isLock;     //잠금 상태

    public ItemInfo()
    {
        Reset();
    }

    /// <summary>
    /// Copies every field by value; a null source throws NullReferenceException.
    /// </summary>
    public ItemInfo(ItemInfo source)
    {
        id = source.id;
        index = source.index;
        parts = source.parts;
        rating = source.rating;
        value = source.value;
        lv = source.lv;
        failed = source.failed;
        add1 = source.add1;
        awakening = source.awakening;
        add2 = source.add2;
        isLock = source.isLock;
    }

    /// <summary>
    /// 초기화.
    /// </summary>
    public void Reset()
    {
        lv = 0;
        failed = 0;
        awakening = 0;
        // Index and both options go to -1 rather than 0.
        index = -1;
        add1 = -1;
        add2 = -1;
        rating = ItemRating.RATING_1;
        isLock = false;
    }
}
