/*
 * Checks the limits and branches behind the features: when a warning clears, the fuel floor, the
 * shop's refusals, score ties, the final city and Play during a run. Each test launches with the
 * saved pairs it needs and asserts on PlayerPrefs or scene objects.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The rules that the features rest on: danger, fuel, the shop's refusals, the score table, the
/// final city and the new-game branch.
/// </summary>
public class RuleTests : SceneTest
{
    [Fact]
    public void AWarningClearsWhenThePitchComesBackWithinThreeSeconds()
    {
        Launch("Day", 1);
        Plane plane = Singleton<Plane>.Instance;
        // Lowering the pitch 2 s into the warning, before three seconds pass, means the flag
        // clears one second later. Control is never taken, and the warning sound stops.
        Run("UIController.BtPlay", "Plane.KhoiDong", "wait 1.3", "Plane.AlphaTang", "wait 2.7", "Plane.AlphaGiam", "wait 2", "Plane.ThaNut");
        Assert.True(plane.clockAlpha.GetComponent<Animator>().bools["Dange"]);
        Run("wait 1");
        Assert.False(plane.clockAlpha.GetComponent<Animator>().bools["Dange"]);
        Assert.False(plane.isControl);
        Assert.Null(Playing(Singleton<AudioManager>.Instance.audioCanhBao));
    }

    [Fact]
    public void FuelBonusNeverTakesUsedFuelBelowZeroAndGivesNoneOnceTheTankIsEmpty()
    {
        Launch("Day", 1, "nhienlieu", 15f);
        Plane plane = Singleton<Plane>.Instance;
        // With nhienlieu 15 and only 0.15 s flown, the 20-fuel bonus would push used fuel below
        // zero, so it stops at 0. Once the plane is out of fuel, a further Bonus2 leaves fuel
        // unchanged.
        Run("UIController.BtPlay", "Plane.KhoiDong", "wait 0.15", "hit Bonus2", "hit Boder");
        Assert.Equal(0f, plane.fuel);
        Run("wait 0.8");
        Assert.Equal(Plane.StatePlane.OutOfFuel, plane.state);
        float used = plane.fuel;
        Run("hit Bonus2", "wait 0.3");
        Assert.Equal(used, plane.fuel);
    }

    [Fact]
    public void NextPlaneIsRefusedWhileAPartIsMissingOrMoneyIsShortAndCostsTheCurrentPlanesPrice()
    {
        // Seven parts are not enough, and 1999 is one short of Plan 1's price of 2000. Exactly
        // 2000 buys Plan 2 and leaves 0.
        Launch("Day", 1, "Money", 5000, "Plan", 1, "Is1", 1, "Is2", 1, "Is3", 1, "Is4", 1, "Is5", 1, "Is6", 1, "Is7", 1);
        Run("UIController.ShowPanelUpgrades", "Upgrades.BuyPlan");
        Assert.Equal(1, PlayerPrefs.GetInt("Plan"));
        PlayerPrefs.SetInt("Is8", 1);
        PlayerPrefs.SetInt("Money", 1999);
        Run("Upgrades.BuyPlan");
        Assert.Equal(1, PlayerPrefs.GetInt("Plan"));
        PlayerPrefs.SetInt("Money", 2000);
        Run("Upgrades.BuyPlan");
        Assert.Equal(2, PlayerPrefs.GetInt("Plan"));
        Assert.Equal(0, PlayerPrefs.GetInt("Money"));
    }

    [Fact]
    public void APartRefusedForWantOfMoneyCostsNothingAndStaysRed()
    {
        Launch("Day", 1, "Money", 99);
        Run("UIController.ShowPanelUpgrades", "Upgrades.BuyDongCoDay");
        Upgrades upgrades = Singleton<Upgrades>.Instance;
        Assert.Equal(99, PlayerPrefs.GetInt("Money"));
        Assert.Equal(Color.red, upgrades.txtdongcoday.color);
        Assert.False(PlayerPrefs.HasKey("giatoctgspeed"));
    }

    [Fact]
    public void OnEqualDistanceTheLargerDayRanksFirst()
    {
        // Al and Bea tie at 50, so Bea's day 8 ranks her above Al's day 3.
        Launch("Day", 1, "MyDistance0", 100, "MyName1", "Al", "MyDistance1", 50, "MyDay1", 3, "MyName2", "Bea", "MyDistance2", 50, "MyDay2", 8);
        Run("UIController.BtHightScore");
        TopScore top = Singleton<TopScore>.Instance;
        Assert.Equal(new[] { "Bea", "Al" }, new[] { top.arrayName[1].text, top.arrayName[2].text });
        Assert.Equal("8 Day", top.arrayDay[1].text);
    }

    [Fact]
    public void TheFinalCityReportsTheScoreAndOkRecordsTheResultInThePlayersSlot()
    {
        // The final landing reports PhanTram 80 to the leaderboard and shows Count's slot name. OK
        // then stores 100 in that slot, along with the Day advanced from 7 to 8.
        Launch("Day", 7, "City", 4, "PhanTram", 80, "Distance", 295, "Count", 2, "MyName1", "Cy");
        FlyAndLand();
        EndLevel end = Singleton<EndLevel>.Instance;
        Assert.Contains("MyAdvertisement.ReportLeaderBoard(80)", output.ToString());
        Assert.True(end.dialog.activeSelf);
        Assert.Equal("Cy", end.txmyname.text);
        Run("EndLevel.OKDialog", "wait 0.3");
        Assert.Equal(100, PlayerPrefs.GetInt("MyDistance1"));
        Assert.Equal(8, PlayerPrefs.GetInt("MyDay1"));
        Assert.False(end.dialog.activeSelf);
        Assert.True(Singleton<UIController>.Instance.panelEndLevel2.activeSelf);
    }

    [Fact]
    public void PlayDuringARunKeepsProgressAndBuildsTheSavedCitysMap()
    {
        // When the run is not finished, Play asks for no name, keeps Distance 70 and builds City
        // 2's map.
        Launch("Day", 3, "PhanTram", 40, "City", 2, "Distance", 70);
        Run("UIController.BtPlay");
        Assert.False(Singleton<UIController>.Instance.panelWriteName.activeSelf);
        Assert.Equal(70, PlayerPrefs.GetInt("Distance"));
        Assert.Equal("NewYork(Clone)", Singleton<MapManager>.Instance.Map.transform.GetChild(0).name);
    }
}
