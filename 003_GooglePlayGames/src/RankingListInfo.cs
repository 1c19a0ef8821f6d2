/// <summary>
/// Holds one ranking entry; the UI code shows ranking plus one, so ranking is zero-based. The copy
/// constructor copies every field, one by one, into a new entry.
/// </summary>
public class RankingListInfo
{
    public string id;
    public string nick;
    public int lv;
    public string equips;
    public int score;

    public int ranking;

    public int currpet;
    public int petlv;

    public string collection;
    public string relics;

    public RankingListInfo() { }

    public RankingListInfo(RankingListInfo sour)
    {
        this.id = sour.id;
        this.nick = sour.nick;
        this.lv = sour.lv;
        this.equips = sour.equips;
        this.score = sour.score;
        this.ranking = sour.ranking;

        this.currpet = sour.currpet;
        this.petlv = sour.petlv;

        this.collection = sour.collection;
        this.relics = sour.relics;
    }
}
