/*
 * Fills the flight summary and pays the player for it. UpdatePanel shows day, distance, altitude,
 * duration and top speed from saved values and the given TimeSpan, computes the money for each
 * stat, and adds the total to saved money through GameManager. It then calls UIUpgrades and
 * Social.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class EndLevel2 : Singleton<EndLevel2>
{
    public Text txtDay;

    public Text txtDistance;

    public Text txtAltitude;

    public Text txtDuration;

    public Text txtMaxSpeed;

    public Text txtMDistance;

    public Text txtMAltitude;

    public Text txtMDuration;

    public Text txtMMaxSpeed;

    public Text txtMoney;

    private void Start()
    {
    }

    public void UpdatePanel(int dis, TimeSpan time)
    {
        txtDay.text = string.Empty + PlayerPrefs.GetInt("Day");
        txtDistance.text = string.Empty + dis * 3;
        txtAltitude.text = string.Empty + Math.Round(PlayerPrefs.GetFloat("DoCao") * 10f);
        // The parts are not zero-padded, so 1 minute 5 seconds shows as "0:1:5".
        txtDuration.text = string.Concat(time.Hours, ":", time.Minutes, ":", Math.Round(float.Parse(string.Empty + time.Seconds)));
        txtMaxSpeed.text = string.Empty + Math.Round(PlayerPrefs.GetFloat("Speed")) * 10;
        // Each money label shows the amount that the payout below adds for it.
        txtMDistance.text = Math.Round(float.Parse(string.Empty + dis), 2) * 3 + "$";
        txtMAltitude.text = Math.Round(PlayerPrefs.GetFloat("DoCao")) * 2 + "$";
        txtMDuration.text = (time.Hours + time.Minutes + Math.Round(float.Parse(string.Empty + time.Seconds))) * 2 + "$";
        txtMMaxSpeed.text = Math.Round(PlayerPrefs.GetFloat("Speed")) * 4 + "$";
        // Payout is dis*3 + round(DoCao)*2 + (hours + minutes + seconds)*2 + round(Speed)*4. For
        // example, dis 200, DoCao 12.6, 0:1:30 and Speed 8.4 give 600 + 26 + 62 + 32 = 720.
        int earned = dis * 3 + int.Parse(string.Empty + Mathf.Round(PlayerPrefs.GetFloat("DoCao"))) * 2 + int.Parse(string.Empty + (time.Hours + time.Minutes + Math.Round(float.Parse(string.Empty + time.Seconds))) * 2.0) + int.Parse(string.Empty + Math.Round(PlayerPrefs.GetFloat("Speed")) * 4.0);
        txtMoney.text = earned + " $";
        Singleton<GameManager>.Instance.ChangedMoney(earned);
        Singleton<UIUpgrades>.Instance.ConfirmColorText("1");
        Singleton<Social>.Instance.ShowFullQuangCao();
    }
}
