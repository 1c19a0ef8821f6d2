/*
 * Holds the player's level and experience, keeps them in PlayerPrefs and writes them to the server
 * table through GameDataSave. Load only copies server values into PlayerPrefs, so Init must follow
 * it to read them into the fields. AddExp carries overflow across level thresholds and grants
 * rewards per level gained. prevLv and currLv keep a pending level-up that IsLvUp reports once.
 */
using UnityEngine;
using BackEnd;
using LitJson;
public class LvMgr : Singleton<LvMgr>
{
    public int lv { get; private set; }
    float currExp;
    float maxExp;
    public int difference { get; private set; }
    public int prevLv;
    public int currLv;

    public bool Save()
    {
        string tableName = "Lv";
        Param param = new Param();
        param.Add("LV", lv);
        param.Add("EXP", currExp);
        return SingletonMonoBehaviour<GameDataSave>.Instance.Save(tableName, param);
    }

    public void Load(JsonData data)
    {
        // The server JSON wraps each number under an "N" key, and EXP is parsed with the invariant
        // culture so a decimal point reads the same on every locale.
        int _lv = int.Parse(data["LV"]["N"].ToString());
        float _exp = float.Parse(data["EXP"]["N"].ToString(), System.Globalization.CultureInfo.InvariantCulture);

        PlayerPrefs.SetInt("LV", _lv);
        PlayerPrefs.SetFloat("EXP", _exp);
        PlayerPrefs.Save();
    }

    public void Init(bool isLoading = true)
    {
        currExp = PlayerPrefs.GetFloat("EXP");
        lv = PlayerPrefs.GetInt("LV", 1);
        currLv = lv;
        prevLv = currLv;
        CalcExp();

        if (isLoading)
        {
            SingletonMonoBehaviour<Main>.Instance.Loaded();
        }
    }

    public void AddExp(float add)
    {
        currExp += add; 

        int count = 0;
        // lv isn't raised until LvUP, so each next threshold uses lv + count; e.g. at lv 3,
        // passing two thresholds computes maxExp for levels 4 and 5, keeps the remainder and calls
        // LvUP(2).
        while (true)
        {
            if (currExp >= maxExp)
            {
                currExp = currExp - maxExp;
                count++;
                CalcExp(lv + count);

                if(currExp < maxExp)
                {
                    break;
                }
            }
            else
            {
                break;
            }
        }

        if (count > 0)
        {
            LvUP(count);
        }

        PlayerPrefs.SetFloat("EXP", currExp);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Fraction of the current level filled, below 1 while AddExp keeps currExp under maxExp.
    /// </summary>
    public float GetExpRate()
    {
        return currExp / maxExp;
    }

    /// <summary>
    /// maxExp is EXP_START multiplied by EXP_MULTI once per level, with the level capped at
    /// EXP_MAX_LV so the requirement stops growing there. This overload takes the level to compute
    /// for, while the other uses the field lv.
    /// </summary>
    public void CalcExp(int lv)
    {
        float base_exp = Define.EXP_START;
        int temp = lv;
        if (temp > Define.EXP_MAX_LV) temp = Define.EXP_MAX_LV;

        for (int i = 0; i < temp; i++)
        {
            base_exp *= Define.EXP_MULTI;
        }

        maxExp = base_exp;
    }

    public void CalcExp()
    {
        float base_exp = Define.EXP_START;
        int temp = lv;
        if (temp > Define.EXP_MAX_LV) temp = Define.EXP_MAX_LV;

        for (int i = 0; i < temp; i++)
        {
            base_exp *= Define.EXP_MULTI;
        }

        maxExp = base_exp;
    }

    void LvUP(int add)
    {
        lv += add;
        PlayerPrefs.SetInt("LV", lv);
        PlayerPrefs.Save();

        currLv = lv;

        // Rewards are the first level-reward row times the number of levels gained.
        LvRewardScript script = Singleton<ScriptMgr>.Instance.GetLvRewardScript()[0];
        SingletonMonoBehaviour<GameOption>.Instance.AddTiket(script.tiket * add);
        SingletonMonoBehaviour<GameOption>.Instance.AddGold(script.gold * add);
        SingletonMonoBehaviour<GameOption>.Instance.AddDia(script.dia * add);

        if (lv == 2) 
        {
            Social.ReportProgress("ACHIEVEMENT_ID_LEVEL_2", 100, (bool success) =>
           {
           });
        }
    }

    public void ServerFixLv(int fix)
    {
        lv = fix;
        currLv = lv;
        prevLv = currLv;
        CalcExp();
        // Experience is cleared after maxExp is recomputed, and prevLv equals currLv, so no
        // level-up popup follows.
        currExp = 0;

        PlayerPrefs.SetFloat("EXP", currExp);
        PlayerPrefs.Save();

        PlayerPrefs.SetInt("LV", lv);
        PlayerPrefs.Save();
    }

    public bool IsLvUp()
    {
        if (prevLv < currLv)
        {
            difference = currLv - prevLv;
            prevLv = currLv;
            return true;
        }

        return false;
    }
}
