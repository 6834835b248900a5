/*
 * Animates the end-of-flight distance tally. CheckDistance loads the saved progress, then Check
 * runs every 0.1 s and adds 10 m until the flight's distance is counted or the current city's
 * target is passed. Passing the target advances "City", clears "Distance" and adds 20 to
 * "PhanTram"; reaching 100 reports a leaderboard score and opens a dialog, and OKDialog continues
 * from there. Both paths end in DelayEndLevel2, which shows the second end panel and hides this
 * object.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class EndLevel : Singleton<EndLevel>
{
    public GameObject Background;

    public GameObject panelLevelUP;

    public GameObject dialog;

    public Image iPlan;

    public Text txtDistance;

    public Text txtDistacneCity;

    public Text txtDay;

    public int[] distanceCity;

    public int distance;

    public Slider slider;

    public float v;

    public Text txmyname;

    public Text txdistance;

    public Text txday;

    public Sprite[] plan;

    private int city;

    private int tg;

    private int tgdis;

    private bool isCheck;

    private TimeSpan time;

    private AudioManager audio;

    private void Start()
    {
        audio = Singleton<AudioManager>.Instance;
    }

    private void Update()
    {
        if (isCheck)
        {
        }
    }

    /// <summary>
    /// dis is this flight's distance, counted on top of the saved "Distance". For example, saved
    /// 500, dis 300 and target 2000 start the slider at 0.25, and counting stops at tg 810.
    /// </summary>
    public void CheckDistance(int dis, TimeSpan timeSpan)
    {
        tg = PlayerPrefs.GetInt("Distance");
        txtDistacneCity.text = string.Empty + distanceCity[PlayerPrefs.GetInt("City")] + "m";
        txtDay.text = string.Empty + PlayerPrefs.GetInt("Day");
        tgdis = dis;
        time = timeSpan;
        // Parsing through strings gives a float division; integer division would give 0 for any tg
        // below the target.
        slider.value = float.Parse(string.Empty + tg) / float.Parse(string.Empty + distanceCity[PlayerPrefs.GetInt("City")]);
        iPlan.sprite = plan[PlayerPrefs.GetInt("Plan")];
        // Ten ticks a second, so the counter climbs 100 m per second.
        InvokeRepeating("Check", 0.1f, 0.1f);
    }

    private void Check()
    {
        tg += 10;
        txtDistance.text = tg + "m";
        v = float.Parse(string.Empty + tg) / float.Parse(string.Empty + distanceCity[PlayerPrefs.GetInt("City")]);
        slider.value = v;
        // The comparison is strictly greater than 1, so tg must pass the target before the city
        // advances, for example 2010 against 2000.
        if (v > 1f)
        {
            // Counts on from the saved "City".
            city = PlayerPrefs.GetInt("City") + 1;
            PlayerPrefs.SetInt("City", city);
            PlayerPrefs.Save();
            PlayerPrefs.SetInt("Distance", 0);
            PlayerPrefs.SetInt("PhanTram", PlayerPrefs.GetInt("PhanTram") + 20);
            PlayerPrefs.Save();
            panelLevelUP.SetActive(true);
            // At 20 per city, 100 is reached after five cities when "PhanTram" starts at 0.
            if (PlayerPrefs.GetInt("PhanTram") == 100)
            {
                // The score is PhanTram times Day divided by 10 with integer division, for example
                // 100 * 12 / 10 = 120.
                Singleton<Social>.Instance.ReportLeaderBoard(PlayerPrefs.GetInt("PhanTram") * PlayerPrefs.GetInt("Day") / 10);
                dialog.gameObject.SetActive(true);
                // Reads the name key built from "Count" minus one, so Count 3 reads "MyName2".
                txmyname.text = PlayerPrefs.GetString("MyName" + (PlayerPrefs.GetInt("Count") - 1) + string.Empty);
                txdistance.text = "4000 Km";
                txday.text = string.Empty + PlayerPrefs.GetInt("Day");
            }
            else
            {
                StartCoroutine(DelayEndLevel2(tgdis + 11, 2.2f));
            }
            // CancelInvoke with no arguments stops the repeating Check.
            CancelInvoke();
            audio.StopTinhQuangDuong();
        }
        else if (tg > PlayerPrefs.GetInt("Distance") + tgdis)
        {
            PlayerPrefs.SetInt("Distance", tg);
            PlayerPrefs.Save();
            CancelInvoke();
            StartCoroutine(DelayEndLevel2(tgdis + 10, 0.5f));
            audio.StopTinhQuangDuong();
            isCheck = true;
        }
    }

    public void OKDialog()
    {
        StartCoroutine(DelayEndLevel2(tgdis + 11, 0.1f));
        Singleton<TopScore>.Instance.ChangedDistanceAnđay(100, PlayerPrefs.GetInt("Day"));
        dialog.SetActive(false);
    }

    public IEnumerator DelayEndLevel2(int dis, float stime)
    {
        yield return new WaitForSeconds(stime);
        Singleton<UIController>.Instance.ShowPanelEndLevel2();
        Singleton<EndLevel2>.Instance.UpdatePanel(tgdis, time);
        gameObject.SetActive(false);
    }

    public void ResetData()
    {
        PlayerPrefs.SetInt("Distance", 0);
        PlayerPrefs.SetInt("City", 0);
        PlayerPrefs.SetInt("PhanTram", 0);
        PlayerPrefs.SetInt("Day", 0);
    }
}
