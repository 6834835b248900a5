/*
 * Switches the game's panels on and off in response to buttons and the Escape key, and starts each
 * flight from BtPlay. On a new run, BtPlay resets saved data and asks for a name. It then shows
 * the play panel, moves the Plane to its start and rebuilds the map. ExitPanelUpgrades also calls
 * BtPlay, so leaving upgrades starts the next flight directly.
 */
using UnityEngine;

public class UIController : Singleton<UIController>
{
    public GameObject panelExitGame;

    public GameObject panelMenu;

    public GameObject panelPlay;

    public GameObject panelEndLevel;

    public GameObject panelTop;

    public GameObject panelUpgrades;

    public GameObject panelEndLevel2;

    public GameObject panelWriteName;

    public GameObject panelIntruction;

    public void Start()
    {
    }

    private void Update()
    {
        // GetKey is true on every frame the key is held; the activeSelf check keeps the activation
        // to a single call.
        if (Input.GetKey(KeyCode.Escape) && !panelExitGame.gameObject.activeSelf)
        {
            panelExitGame.SetActive(true);
        }
    }

    public void BtPlay()
    {
        // A new run starts when "PhanTram" has reached 100, or on a first launch, when "PhanTram"
        // is 0 and "Day" has never been saved.
        if (PlayerPrefs.GetInt("PhanTram") >= 100 || (PlayerPrefs.GetInt("PhanTram") == 0 && !PlayerPrefs.HasKey("Day")))
        {
            Singleton<RessetData>.Instance.Resset();
            panelWriteName.SetActive(true);
        }
        panelMenu.SetActive(false);
        panelPlay.SetActive(true);
        panelEndLevel2.SetActive(false);
        // MapManager.Play runs after the reset, so it reads "City" as it stands once Resset has
        // run.
        Singleton<Plane>.Instance.PositionStart();
        Singleton<MapManager>.Instance.Play();
    }

    public void BtHightScore()
    {
        panelTop.GetComponent<Animator>().SetTrigger("Start");
        panelTop.GetComponent<TopScore>().SapXepMang();
    }

    public void BackHightScore()
    {
        panelTop.GetComponent<Animator>().SetTrigger("End");
    }

    public void ShowPanelEndLevel()
    {
        panelEndLevel.SetActive(true);
        panelPlay.SetActive(false);
    }

    public void ShowPanelEndLevel2()
    {
        panelEndLevel2.SetActive(true);
    }

    public void ShowPanelUpgrades()
    {
        panelUpgrades.SetActive(true);
        panelEndLevel2.SetActive(false);
        panelUpgrades.GetComponent<Animator>().SetTrigger("Start");
    }

    public void ButtonBackMeNu()
    {
        panelUpgrades.GetComponent<Animator>().SetTrigger("End");
        panelMenu.SetActive(true);
    }

    public void ExitPanelUpgrades()
    {
        panelUpgrades.GetComponent<Animator>().SetTrigger("End");
        panelEndLevel2.SetActive(false);
        BtPlay();
    }

    public void ShowPanelIntruction()
    {
        panelIntruction.SetActive(true);
        Singleton<Intruction>.Instance.ShowScreen1();
    }

    public void HidePanelIntruction()
    {
        panelIntruction.SetActive(false);
    }
}
