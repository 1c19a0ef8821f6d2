using UnityEngine;
using UnityEngine.UI;
using System;

/// <summary>
/// Holds one buff's current multiplier. It is basicValue normally, and buffvalue while the ad timer
/// runs or after the package is bought.
/// </summary>
public class AdBuffCollTimeUI : MonoBehaviour {
    public Image closeImage;

    float value;
    float buffvalue = 0;
    bool timecheck = false;

    DateTime lastDateTime;
    AdBuffScript script;

    public Image image;

    string str;
    AdBuffType type;
    Button btn;
    float time;

    void Awake() {
        btn = GetComponent<Button>();
        btn.onClick.AddListener(() => {
            OnClicked();
        });
    }

    void OnClicked() {
        if (timecheck) {
            return;
        }

        SingletonMonoBehaviour<AdmobRewardScript>.Instance.OnShowAds(() => {
            btn.enabled = false;
            // The end time is stored as local DateTime text. Check parses it back with
            // DateTime.Parse under the current culture.
            DateTime destTime = DateTime.Now.AddMinutes(time);
            PlayerPrefs.SetString(str, destTime.ToString());
            PlayerPrefs.Save();
            Active();
        });
    }

    /// <summary>
    /// Package purchase clears the stored end time and turns the timer off. Value then stays at
    /// buffvalue, because Update skips the time check and the empty key makes Check leave value
    /// alone. The icon takes no more clicks, so no ad timer can end the bought buff.
    /// </summary>
    public void Buyed() {
        if (script.index >= 2) {
            return;
        }

        value = buffvalue;
        closeImage.enabled = false;
        btn.enabled = false;
        timecheck = false;
        PlayerPrefs.SetString(str, string.Empty);
        PlayerPrefs.Save();      
    }

    public float Get() {
        return value;
    }

    public void Init(AdBuffScript _script) {
        script = _script;
        type = script.type;
        time = script.time;
        image.sprite = Singleton<ScriptMgr>.Instance.GetSprite(script.image, SpritesType.SPRITES);
        buffvalue = script.value;
        value = script.basicValue;
        str = string.Format("AdBuffType{0}", script.type);
        Check();

        // Only index below 2 reads the package flag, matching the rule in AdBuffBtnUI.Buyed.
        if (script.index < 2) {
            string data = PlayerPrefs.GetString("packagebuff");
            bool isbuyed = string.Equals("BUYED", data);
            if (isbuyed) {
                Buyed();
            }
        }
    }

    /// <summary>
    /// Str is empty until Init runs, so this skips the check on any enable that comes before Init.
    /// </summary>
    void OnEnable() {
        if (!string.IsNullOrEmpty(str)) {
            Check();
        }
    }

    /// <summary>
    /// An empty key means no ad buff is running. In that case value is left untouched and the closed
    /// overlay is shown, unless the bought package holds value at buffvalue.
    /// </summary>
    void Check() {
        string timeStr = PlayerPrefs.GetString(str);
        bool check = !string.IsNullOrEmpty(timeStr);
        if (check) {
            lastDateTime = DateTime.Parse(timeStr);
            timecheck = true;
            value = buffvalue;
        }
        closeImage.enabled = !check && value != buffvalue;
    }

    void CheckTime() {
        // Once the end time is reached or passed, the buff drops back to basicValue.
        if ((lastDateTime - DateTime.Now).TotalSeconds <= 0) {
            EndTime();
        }
    }

    public void EndTime() {
        timecheck = false;
        closeImage.enabled = true;
        btn.enabled = true;
        value = script.basicValue;
    }

    void Update() {
        if (timecheck) {
            CheckTime();
        }
    }

    public void Active() {
        closeImage.enabled = false;
        Check();                
    }
}
