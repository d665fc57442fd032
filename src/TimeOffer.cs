// The map's starter-pack button while an offer runs (StarterPackControler): the first offer counts down to
// PlayerPrefs "TimePack1" (PlayerPrefs "HasOffer1"), the later one to 23:59 of "TimePack"'s day ("HasOffer"); at
// the end of the first one its last chance shows ("ui_14"), and with no offer the sale badge goes.
using System;
using UnityEngine;
using UnityEngine.UI;

public class TimeOffer : MonoBehaviour
{
    public static TimeOffer intance;
    public Text txtTimeOffer;
    public GameObject objSale;

    private void Awake()
    {
        intance = this;
    }

    private void Start()
    {
        updateStateOffer();
    }

    public void updateStateOffer()
    {
        CancelInvoke("CountDownTime");
        if ((PlayerPrefs.GetString("HasOffer1") == "true" && PlayerPrefs.HasKey("TimePack1")) ||
            (PlayerPrefs.GetString("HasOffer") == "true" && PlayerPrefs.HasKey("TimePack")))
        {
            objSale.SetActive(true);
            txtTimeOffer.gameObject.SetActive(true);
            InvokeRepeating("CountDownTime", 0, 1);
        }
        else
        {
            SetImageLastChange();
        }
    }

    public void SetTextLastChange()
    {
        CancelInvoke("CountDownTime");
        txtTimeOffer.text = LocalizationText.GetText("ui_14");
    }

    public void SetImageLastChange()
    {
        CancelInvoke("CountDownTime");
        objSale.SetActive(false);
        txtTimeOffer.gameObject.SetActive(false);
    }

    void CountDownTime()
    {
        bool firstOffer = PlayerPrefs.GetString("HasOffer1") == "true" && PlayerPrefs.HasKey("TimePack1");
        DateTime deadline;
        if (firstOffer)
        {
            deadline = DateTime.Parse(PlayerPrefs.GetString("TimePack1"));
        }
        else
        {
            DateTime current = DateTime.Parse(PlayerPrefs.GetString("TimePack"));
            deadline = new DateTime(current.Year, current.Month, current.Day, 23, 59, 0);
        }
        TimeSpan ts = deadline - DateTime.Now;
        if (ts.TotalSeconds > 0)
        {
            txtTimeOffer.text = (ts.Hours + ts.Days * 24).ToString().PadLeft(2, '0') + "h " + ts.Minutes.ToString().PadLeft(2, '0') + "m " +
                ts.Seconds.ToString().PadLeft(2, '0');
        }
        else if (firstOffer)
        {
            SetTextLastChange();
        }
        else
        {
            SetImageLastChange();
        }
    }
}
