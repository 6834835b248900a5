/*
 * Checks saved state carried across a fresh Launch: the take-off sound, the city count and each
 * plane's top speed.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The take-off sound, the city counter and the plane state after a restart or a reset.
/// </summary>
public class RestartTests : SceneTest
{
    [Fact]
    public void TakeOffPlaysTheCurrentPlanesSound()
    {
        Launch("Plan", 3, "Day", 1);
        Run("UIController.BtPlay", "Plane.KhoiDong", "wait 2", "Plane.AlphaTang");
        Assert.Equal("CatCanhBoing", Singleton<AudioManager>.Instance.audioPlan.GetComponent<AudioSource>().playing.name);
    }

    [Fact]
    public void ACityReachedAfterARestartCountsOnFromTheSavedCity()
    {
        // City 2 with Distance 195 is one flight short of the next city, so the result must count
        // on from the saved 2 to 3.
        Launch("City", 2, "Distance", 195, "PhanTram", 40, "Day", 5);
        FlyAndLand();
        Assert.Equal(3, PlayerPrefs.GetInt("City"));
    }

    [Fact]
    public void ABoughtPlaneKeepsItsTopSpeedAfterARestart()
    {
        Launch("Plan", 2, "Day", 1);
        Assert.Equal(14f, Singleton<Upgrades>.Instance.maxSpeed);
    }

    [Fact]
    public void ANewGameAfterAFinishedRunPutsTheShopBackAtTheFirstPlane()
    {
        // PhanTram 100 marks the run finished, so Play resets the shop to top speed 10 and a 1000$
        // price. Once all eight parts are set, BuyPlan gives Plan 1.
        Launch("Plan", 2, "PhanTram", 100, "Day", 9, "Money", 5000);
        Run("UIController.BtPlay");
        Upgrades upgrades = Singleton<Upgrades>.Instance;
        Assert.Equal(10f, upgrades.maxSpeed);
        Assert.Equal("1000$", upgrades.txtPlan.text);
        for (int i = 1; i <= 8; i++)
        {
            PlayerPrefs.SetInt("Is" + i, 1);
        }
        Run("UIController.ShowPanelUpgrades", "Upgrades.BuyPlan");
        Assert.Equal(1, PlayerPrefs.GetInt("Plan"));
    }
}
