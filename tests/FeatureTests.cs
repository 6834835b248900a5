/*
 * Drives the whole game scene through text commands, with one test per feature a player can use.
 * Each test calls Launch with saved key/value pairs, then runs commands: button methods, "wait"
 * for seconds, "hit" for a collision, and "type" and "key" for input. It then checks scene
 * objects, PlayerPrefs and the printed plug-in output. Singleton instances are read only after
 * Launch, and FlyAndLand is the shared step before any end-of-flight panel is checked.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// One short test for each feature of the game, run from the player's commands.
/// </summary>
public class FeatureTests : SceneTest
{
    [Fact]
    public void LaunchShowsTheMenuWithMusicSignsInAndSchedulesTheRemindersOnce()
    {
        // An empty save must open on the menu panel, with the menu music playing at volume 0.3 and
        // the sign-in call printed to output.
        Launch();
        AudioSource music = Singleton<AudioManager>.Instance.audioBackground.GetComponent<AudioSource>();
        Assert.True(Singleton<UIController>.Instance.panelMenu.activeSelf);
        Assert.Equal("MenuMusic", music.playing.name);
        Assert.Equal(0.3f, music.volume);
        Assert.Contains("MyAdvertisement.DoSign()", output.ToString());
        Run("Loading.Destroy");
        Assert.DoesNotContain(Engine.Roots(), root => root.name == "Loading");
        Launch();
        // Splitting on the call text gives one more piece than there are calls. Three pieces
        // therefore means the reminder call was printed exactly twice across both launches.
        Assert.Equal(3, output.ToString().Split("MyAdvertisement.Notification(").Length);
    }

    [Fact]
    public void NewGameAfterAFinishedRunResetsProgressAndStoresTheTypedName()
    {
        // PhanTram 100 marks the saved run as finished, so Play must delete Day and zero City and
        // Is1. Submitting an empty name keeps the name panel open and shows the warning.
        Launch("PhanTram", 100, "Day", 9, "City", 4, "Is1", 1);
        Run("UIController.BtPlay", "type", "TopScore.GetDataFieldName");
        TopScore top = Singleton<TopScore>.Instance;
        Assert.False(PlayerPrefs.HasKey("Day"));
        Assert.Equal(0, PlayerPrefs.GetInt("City"));
        Assert.Equal(0, PlayerPrefs.GetInt("Is1"));
        Assert.Equal("You didn't enter name", top.dialog.text);
        Assert.True(top.panelWriteName.activeSelf);
        // The short wait lets the panel close; the typed name then appears in slot 0, in the score
        // table and on the plane's name label.
        Run("type Ann", "TopScore.GetDataFieldName", "wait 0.05");
        Assert.False(top.panelWriteName.activeSelf);
        Assert.Equal("Ann", PlayerPrefs.GetString("MyName0"));
        Assert.Equal("Ann", top.arrayName[0].text);
        Assert.Equal("Ann", Singleton<Plane>.Instance.txtName.text);
    }

    [Fact]
    public void ASixthNameTakesTheHiddenSlotAndItsResultRanksAmongTheFive()
    {
        // Count 5 and five saved names fill the visible slots, so the new name goes to MyName5.
        Launch("PhanTram", 100, "Day", 9, "Count", 5, "MyName0", "A", "MyDistance0", 100, "MyDay0", 9, "MyName1", "B", "MyDistance1", 100, "MyDay1", 12, "MyName2", "C", "MyDistance2", 100, "MyDay2", 7, "MyName3", "D", "MyDistance3", 100, "MyDay3", 15, "MyName4", "E", "MyDistance4", 100, "MyDay4", 8);
        TopScore top = Singleton<TopScore>.Instance;
        Run("UIController.BtPlay", "type Fay", "TopScore.GetDataFieldName", "wait 0.05");
        Assert.False(top.panelWriteName.activeSelf);
        Assert.Equal("Fay", PlayerPrefs.GetString("MyName5"));
        Assert.Equal("Fay", Singleton<Plane>.Instance.txtName.text);
        Run("UIController.BtHightScore", "UIController.BackHightScore");
        // City 4, PhanTram 80 and Distance 295 leave the run one landing from its end, and landing
        // turns Day 20 into 21.
        PlayerPrefs.SetInt("City", 4);
        PlayerPrefs.SetInt("PhanTram", 80);
        PlayerPrefs.SetInt("Distance", 295);
        PlayerPrefs.SetInt("Day", 20);
        FlyAndLand();
        Run("EndLevel.OKDialog", "wait 0.3", "UIController.BtPlay", "type Gus", "TopScore.GetDataFieldName");
        // Every saved distance is 100, so the days decide the order: Fay 21, D 15, B 12, A 9, E 8.
        // C, with 7, drops out.
        Assert.Equal(new[] { "Fay", "D", "B", "A", "E" }, new[] { top.arrayName[0].text, top.arrayName[1].text, top.arrayName[2].text, top.arrayName[3].text, top.arrayName[4].text });
        // A new game after this finished run reuses slot 5 for the next name.
        Assert.Equal("Gus", PlayerPrefs.GetString("MyName5"));
    }

    [Fact]
    public void FlightTakesOffClimbsWithTheGaugesAndGlidesDownOutOfFuel()
    {
        Launch("Day", 1, "nhienlieu", 6f);
        Plane plane = Singleton<Plane>.Instance;
        // After 1.3 s of engine the plane is still taking off and the hand hint shows. Pitching up
        // and then releasing puts it in Flying.
        Run("UIController.BtPlay", "Plane.KhoiDong", "wait 1.3");
        Assert.Equal(Plane.StatePlane.TackeOf, plane.state);
        Assert.True(plane.hand.activeSelf);
        Run("Plane.AlphaTang", "wait 0.3", "Plane.ThaNut");
        Assert.Equal(Plane.StatePlane.Flying, plane.state);
        Assert.False(plane.hand.activeSelf);
        Assert.Equal("CatCanh3May", Playing(Singleton<AudioManager>.Instance.audioPlan));
        Assert.True(plane.transform.position.y > 0f);
        // The camera follows the plane on x, and the altimeter's local y mirrors the plane's
        // height. The speed and fuel dials have both turned away from zero.
        Assert.Equal(plane.transform.position.x, Camera.main.transform.position.x);
        Assert.Equal(plane.transform.position.y, plane.docao.transform.localPosition.y);
        Assert.NotEqual(0f, plane.kimxang.transform.rotation.z);
        Assert.NotEqual(0f, plane.clockFuell.transform.localRotation.z);
        Run("wait 0.6");
        Assert.Equal(Plane.StatePlane.OutOfFuel, plane.state);
        // With nhienlieu 6 the tank runs dry within the next 0.6 s; after that the height taken
        // here must have fallen a second later.
        float height = plane.transform.position.y;
        Run("wait 1");
        Assert.True(plane.transform.position.y < height);
    }

    [Fact]
    public void BoostRaisesSpeedToTopSpeedPlusFiveForSevenSeconds()
    {
        Launch("Day", 1);
        Plane plane = Singleton<Plane>.Instance;
        // Boost pressed before take-off is ignored. Pressed in flight, it raises speed to 15,
        // which is top speed 10 plus 5, with a 0.1 margin.
        Run("UIController.BtPlay", "Plane.KhoiDong", "Plane.TangToc");
        Assert.False(plane.isTangToc);
        Run("wait 1.3", "Plane.AlphaTang", "Plane.ThaNut", "Plane.TangToc", "wait 1");
        Assert.True(plane.isTangToc);
        Assert.InRange(plane.speed, 15f, 15.1f);
        // 1 s plus 6.1 s is just past seven seconds, so speed is back to exactly 10.
        Run("wait 6.1");
        Assert.False(plane.isTangToc);
        Assert.Equal(10f, plane.speed);
    }

    [Fact]
    public void PitchBeyondThirtyWarnsAndThreeSecondsLaterThePlaneFalls()
    {
        Launch("Day", 1);
        Plane plane = Singleton<Plane>.Instance;
        // Holding pitch-up for 2.7 s carries alpha past thirty, which sets the Dange flag and
        // starts the warning sound.
        Run("UIController.BtPlay", "Plane.KhoiDong", "wait 1.3", "Plane.AlphaTang", "wait 2.7", "Plane.ThaNut");
        Assert.True(plane.clockAlpha.GetComponent<Animator>().bools["Dange"]);
        Assert.Equal("CanhBao", Playing(Singleton<AudioManager>.Instance.audioCanhBao));
        // 3.1 s is just over the three-second limit, so isControl is set and the warning stops.
        // After that, pitching up lowers alpha instead of raising it.
        Run("wait 3.1");
        Assert.True(plane.isControl);
        Assert.Null(Playing(Singleton<AudioManager>.Instance.audioCanhBao));
        float alpha = plane.alpha;
        Run("Plane.AlphaTang", "wait 0.2");
        Assert.True(plane.alpha < alpha);
    }

    [Fact]
    public void PickupsPayMoneyGiveFuelAndTheBorderAddsTheNextChunk()
    {
        Launch("Day", 1, "nhienlieu", 10f);
        // Bonus1 pays money and Bonus2 gives fuel, and each leaves a coin labelled "30" or "Fuel:
        // 20". Hitting the border adds a second map chunk at x 66.48.
        Run("UIController.BtPlay", "Plane.KhoiDong", "wait 0.35", "hit Bonus1", "hit Bonus2", "hit Boder");
        Transform map = Singleton<MapManager>.Instance.Map.transform;
        Assert.Equal(30, PlayerPrefs.GetInt("Money"));
        Assert.Equal(10f, Singleton<Plane>.Instance.fuel);
        Assert.Equal(new[] { "30", "Fuel: 20" }, Array.ConvertAll(Engine.Roots().FindAll(root => root.name == "Coin(Clone)").ToArray(), coin => coin.transform.GetChild(1).GetComponent<Text>().text));
        Assert.Equal(2, map.childCount);
        Assert.Equal(66.48f, map.GetChild(1).position.x, 3);
        Run("wait 5.1");
        Assert.DoesNotContain(Engine.Roots(), root => root.name == "Coin(Clone)");
    }

    [Fact]
    public void LandingStartsANewDayAndCountsTheDistanceTowardTheCity()
    {
        Launch("Day", 2, "Distance", 40);
        Plane plane = Singleton<Plane>.Instance;
        // Two Road hits after a second in the air switch the plane to Landing and advance Day from
        // 2 to 3.
        Run("UIController.BtPlay", "Plane.KhoiDong", "wait 1", "hit Road", "hit Road");
        Assert.Equal(Plane.StatePlane.Landing, plane.state);
        Assert.Equal(3, PlayerPrefs.GetInt("Day"));
        Run("wait 1.6");
        EndLevel end = Singleton<EndLevel>.Instance;
        Assert.True(Singleton<UIController>.Instance.panelEndLevel.activeSelf);
        Assert.False(Singleton<UIController>.Instance.panelPlay.activeSelf);
        Assert.Equal("100m", end.txtDistacneCity.text);
        Run("wait 1.2");
        // The saved distance is the starting 40 plus the rounded landing x, with 1 to 10 of slack.
        // For example, x 26.6 rounds to 27 and allows 68 to 77. The slider is saved/100, so 72
        // shows 0.72.
        int saved = PlayerPrefs.GetInt("Distance");
        int distance = (int)Mathf.Round(plane.transform.position.x);
        Assert.InRange(saved, 41 + distance, 50 + distance);
        Assert.Equal(saved + "m", end.txtDistance.text);
        Assert.Equal(saved / 100f, end.slider.value, 3);
    }

    [Fact]
    public void PassingACitysDistanceMovesToTheNextCityAndShowsTheLevelUpPanel()
    {
        // Distance 95 plus one flight reaches the next city. City goes from 0 to 1, Distance
        // restarts at 0, PhanTram becomes 20, and the level-up panel stays open until dismissed.
        Launch("Day", 3, "Distance", 95);
        FlyAndLand();
        EndLevel end = Singleton<EndLevel>.Instance;
        Assert.Equal(1, PlayerPrefs.GetInt("City"));
        Assert.Equal(0, PlayerPrefs.GetInt("Distance"));
        Assert.Equal(20, PlayerPrefs.GetInt("PhanTram"));
        Assert.True(end.panelLevelUP.activeSelf);
        Run("LevelUP.DisablePanelLevelUP");
        Assert.False(end.panelLevelUP.activeSelf);
    }

    [Fact]
    public void SummaryShowsTheFlightAndPaysItsMoneyIntoTheSave()
    {
        Launch("Day", 1, "Money", 95);
        FlyAndLand();
        Run("wait 1");
        EndLevel2 summary = Singleton<EndLevel2>.Instance;
        Assert.True(Singleton<UIController>.Instance.panelEndLevel2.activeSelf);
        Assert.Equal("2", summary.txtDay.text);
        int distance = int.Parse(summary.txtDistance.text);
        string[] time = summary.txtDuration.text.Split(':');
        // Paid money is distance + 2 × rounded DoCao + 2 × the sum of the three duration parts + 4
        // × rounded Speed. For example, 50, DoCao 9.6, 0:0:12 and Speed 10.2 give 50 + 20 + 24 +
        // 40 = 134.
        int paid = distance + 2 * (int)Math.Round(PlayerPrefs.GetFloat("DoCao")) + 2 * (int.Parse(time[0]) + int.Parse(time[1]) + int.Parse(time[2])) + 4 * (int)Math.Round(PlayerPrefs.GetFloat("Speed"));
        Assert.Equal(paid + " $", summary.txtMoney.text);
        Assert.Equal(distance + "$", summary.txtMDistance.text);
        double items = 0;
        foreach (Text label in new[] { summary.txtMDistance, summary.txtMAltitude, summary.txtMDuration, summary.txtMMaxSpeed })
        {
            items += double.Parse(label.text.TrimEnd('$'));
        }
        Assert.Equal(paid, items);
        // The four item labels must add up to the total, and the pay-in goes on top of the
        // starting 95. Afterwards the first part's label shows this colour rather than red, and no
        // ShowFullNormal call is printed.
        Assert.Equal(95 + paid, PlayerPrefs.GetInt("Money"));
        Assert.Equal(new Color(0.12f, 0.6f, 0.18f), Singleton<Upgrades>.Instance.txtdongcoday.color);
        Assert.DoesNotContain("ShowFullNormal", output.ToString());
    }

    [Fact]
    public void ShopSellsEachPartThenTheNextPlaneAndBoughtStatsChangeTheNextFlight()
    {
        Launch("Day", 1, "Money", 2000);
        Upgrades upgrades = Singleton<Upgrades>.Instance;
        Run("UIController.ShowPanelUpgrades");
        // Each entry holds a Buy method suffix and a button suffix. Every part is bought, its
        // button pressed and the purchase sound played, and then Buy is called again.
        foreach (string part in new[] { "DongCoDay dongcoday", "DongCo dongco", "KhoiLuong khoiluong", "MaSat masat", "TayLai taylai", "Thuong1 htuong1", "Thuong2 thuong2", "NhienLieu nhienlieu" })
        {
            string[] names = part.Split(' ');
            Run("Upgrades.Buy" + names[0], "CheckButtonUpgrades.Bt" + names[1], "AudioManager.MuaDo", "Upgrades.Buy" + names[0]);
        }
        // The eight parts cost 920 in total, and each owned part's label turns yellow with its
        // button disabled.
        Assert.Equal(2000 - 920, PlayerPrefs.GetInt("Money"));
        Assert.Equal("MuaDo", Playing(Singleton<AudioManager>.Instance.audioMuaDo));
        foreach (Text label in Singleton<CheckButtonUpgrades>.Instance.txtText)
        {
            Assert.Equal(Color.yellow, label.color);
            Assert.False(label.transform.parent.GetComponent<Button>().enabled);
        }
        // With all parts owned, the next plane costs 1000, leaving 80. Is1 is cleared, the price
        // shown becomes 2000$, and top speed becomes 12.
        Run("Upgrades.BuyPlan");
        Assert.Equal(1, PlayerPrefs.GetInt("Plan"));
        Assert.Equal(80, PlayerPrefs.GetInt("Money"));
        Assert.Equal(0, PlayerPrefs.GetInt("Is1"));
        Assert.Equal("Plane1", upgrades._Uplane.GetComponent<Image>().sprite.name);
        Assert.Equal("2000$", upgrades.txtPlan.text);
        Assert.Equal(Color.red, upgrades.txtdongcoday.color);
        Assert.Equal(12f, upgrades.maxSpeed);
        Run("UIController.ButtonBackMeNu");
        Assert.True(Singleton<UIController>.Instance.panelMenu.activeSelf);
        // Starting a flight now uses Plane1, and a Bonus1 hit takes money from 80 to 130.
        Run("UIController.ExitPanelUpgrades", "Plane.KhoiDong", "hit Bonus1");
        Assert.True(Singleton<UIController>.Instance.panelPlay.activeSelf);
        Assert.Equal("Plane1", Singleton<Plane>.Instance.GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal(0.4f, Singleton<Plane>.Instance.speed, 3);
        Assert.Equal(130, PlayerPrefs.GetInt("Money"));
    }

    [Fact]
    public void TopScoresOpenSortedWithPercentAndDays()
    {
        // Slot 5 is ranked along with the visible slots, so Cy at 60 sits between Bea at 100 and
        // Al at 40.
        Launch("Day", 1);
        PlayerPrefs.SetString("MyName0", "Al");
        PlayerPrefs.SetInt("MyDistance0", 40);
        PlayerPrefs.SetInt("MyDay0", 9);
        PlayerPrefs.SetString("MyName1", "Bea");
        PlayerPrefs.SetInt("MyDistance1", 100);
        PlayerPrefs.SetInt("MyDay1", 12);
        PlayerPrefs.SetString("MyName5", "Cy");
        PlayerPrefs.SetInt("MyDistance5", 60);
        Run("UIController.BtHightScore");
        TopScore top = Singleton<TopScore>.Instance;
        Assert.Equal(new[] { "Bea", "Cy", "Al" }, new[] { top.arrayName[0].text, top.arrayName[1].text, top.arrayName[2].text });
        Assert.Equal("100 %", top.arrayDistance[0].text);
        Assert.Equal("12 Day", top.arrayDay[0].text);
        Assert.Equal("Start", top.GetComponent<Animator>().trigger);
        Run("UIController.BackHightScore");
        Assert.Equal("End", top.GetComponent<Animator>().trigger);
    }

    [Fact]
    public void InstructionsShowOnePageAtATime()
    {
        Launch();
        // Only one page is active at a time, and hiding the panel leaves page 1 active.
        Run("UIController.ShowPanelIntruction");
        Intruction pages = Singleton<Intruction>.Instance;
        Assert.True(pages.screen1.activeSelf && !pages.screen2.activeSelf);
        Run("Intruction.ShowScreen2");
        Assert.True(!pages.screen1.activeSelf && pages.screen2.activeSelf);
        Run("Intruction.ShowScreen1", "UIController.HidePanelIntruction");
        Assert.True(pages.screen1.activeSelf);
        Assert.False(pages.gameObject.activeSelf);
    }

    [Fact]
    public void SoundMutesAndUnmutesEverySourceAndPlaysTheButtonSounds()
    {
        Launch();
        AudioManager audio = Singleton<AudioManager>.Instance;
        GameObject[] sources = { audio.audioBackground, audio.audioPlan, audio.audioLevelUp, audio.audioMuaDo, audio.audioButton, audio.audioTinhQuangDuong, audio.audioBonus, audio.audioCanhBao, audio.audioMayBayBay };
        // Muting swaps both icons to SoundOff and zeroes all nine sources. Unmuting restores 0.3
        // for the music and 1 for the plane.
        Run("AudioManager.ButtonSound");
        Assert.Equal("SoundOff", audio.sound.GetComponent<Image>().sprite.name);
        Assert.Equal("SoundOff", audio.sound1.GetComponent<Image>().sprite.name);
        Assert.All(sources, source => Assert.Equal(0f, source.GetComponent<AudioSource>().volume));
        Run("AudioManager.ButtonSound", "AudioManager.MenuButton", "AudioManager.LevelUp", "AudioManager.ChangedAudioBackground Play");
        Assert.Equal("SoundOn", audio.sound1.GetComponent<Image>().sprite.name);
        Assert.Equal(0.3f, audio.audioBackground.GetComponent<AudioSource>().volume);
        Assert.Equal(1f, audio.audioPlan.GetComponent<AudioSource>().volume);
        Assert.Equal("MenuButton", Playing(audio.audioButton));
        Assert.Equal("LevelUp", Playing(audio.audioLevelUp));
        Assert.Equal("PlayMusic", Playing(audio.audioBackground));
    }

    [Fact]
    public void EscapeOpensTheExitPanelNoClosesItYesEnds()
    {
        Launch();
        GameObject exit = Singleton<UIController>.Instance.panelExitGame;
        // No closes the exit panel; Yes is checked only through the false result Host.Execute
        // returns for it.
        Run("key Escape");
        Assert.True(exit.activeSelf);
        Run("ExitGame.NoExit");
        Assert.False(exit.activeSelf);
        Run("key Escape");
        Assert.False(Host.Execute("ExitGame.YesExit"));
    }

    [Fact]
    public void ShareRateLeaderboardAndFeedbackGoThroughThePlugIn()
    {
        Launch();
        // Each social action is checked by the plug-in call it prints. ShareFace also writes
        // shot.png, which must begin with the PNG signature bytes.
        Run("Social.ShareFace", "Social.ShareGmail", "Social.Rate", "Social.HienLeaderBoar", "Social.FeedBack");
        string shot = Application.persistentDataPath + "/shot.png";
        string printed = output.ToString();
        Assert.Contains("currentActivity.StartShareFace(<string of ", printed);
        Assert.Contains("PathExternalStore(" + shot + ")", printed);
        Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, File.ReadAllBytes(shot)[..4]);
        Assert.Contains("RateGoogle()", printed);
        Assert.Contains("HienLeaderBoar()", printed);
        Assert.Contains("FeedBack()", printed);
    }

    [Fact]
    public void SaveDataLogsTheSavedKeysAsJson()
    {
        Launch("Day", 1, "Money", 120, "Plan", 1, "City", 2, "giatoctgspeed", 0.25f);
        Run("SaveData.WriteData");
        // The saved giatoctgspeed value 0.25 is logged as the string "0.25" under giatocspeed.
        Assert.Contains("{\"plan\":1,\"city\":2,\"money\":120,\"giatocspeed\":\"0.25\",", output.ToString());
    }
}
