/*
 * Keeps the currency and counter labels in step with the values held by the GameOption singleton.
 * Awake fills every label once. After that, other code must call the matching Update method
 * whenever a value changes, because nothing here refreshes on its own. Each method does nothing
 * when its field is unassigned. The array versions write the same value into every label in the
 * array, so one value can appear in several places on screen.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class GoldUI : SingletonMonoBehaviour<GoldUI>
{
    public Text[] gold;
    public Text[] dia;
    public Text tiket;
    public Text battleEnter;
    public Text[] reinforcement;
    public Text dragonPoint;

    void Awake()
    {
        UpdateGold();
        UpdateDia();
        UpdateTiket();
        UpdateBattleEnter();
        UpdateReinforcement();
        UpdateDragonPoint();
    }

    public void UpdateGold()
    {
        if (gold != null)
        {
            Array.ForEach(gold, g =>
            {
                g.text = SingletonMonoBehaviour<GameOption>.Instance.gold.ToString();
            });
        }
    }

    public void UpdateDia()
    {
        if (dia != null)
        {
            Array.ForEach(dia, g =>
            {
                g.text = SingletonMonoBehaviour<GameOption>.Instance.dia.ToString();
            });
        }
    }

    public void UpdateTiket()
    {
        if(null != tiket)
        {
            tiket.text = SingletonMonoBehaviour<GameOption>.Instance.tiket.ToString();
        }
    }

    public void UpdateReinforcement()
    {
        if (reinforcement != null)
        {
            Array.ForEach(reinforcement, g =>
            {
                g.text = SingletonMonoBehaviour<GameOption>.Instance.reinforcement.ToString();
            });
        }
    }

    public void UpdateBattleEnter()
    {
        if (null != battleEnter)
        {
            // Battle entries and dragon points get an x prefix, so a count of 3 reads "x3"; the
            // other counters show the bare number.
            battleEnter.text = string.Format("x{0}", SingletonMonoBehaviour<GameOption>.Instance.battleEnter.ToString());
        }
    }

    public void UpdateDragonPoint()
    {
        if (null != dragonPoint)
        {
            dragonPoint.text = string.Format("x{0}", SingletonMonoBehaviour<GameOption>.Instance.dragonPoint.ToString());
        }
    }
}
