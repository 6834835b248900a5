/*
 * Records which of eight upgrade buttons have been used, by storing 1 in the PlayerPrefs keys
 * "Is1" to "Is8", and at Start colors the matching labels yellow. The label index is the key
 * number minus one, so "Is5" colors txtText[4] and txtText needs eight entries. The Bt methods
 * only save; labels change colour the next time Start runs, not on the click. SetDefault writes 0
 * to every key.
 */
using UnityEngine;
using UnityEngine.UI;

public class CheckButtonUpgrades : Singleton<CheckButtonUpgrades>
{
    public Text[] txtText;

    private void Start()
    {
        // GetInt returns 0 for a key that was never saved, so a fresh install shows no yellow
        // labels.
        if (PlayerPrefs.GetInt("Is1") == 1)
        {
            txtText[0].color = Color.yellow;
        }
        if (PlayerPrefs.GetInt("Is2") == 1)
        {
            txtText[1].color = Color.yellow;
        }
        if (PlayerPrefs.GetInt("Is3") == 1)
        {
            txtText[2].color = Color.yellow;
        }
        if (PlayerPrefs.GetInt("Is4") == 1)
        {
            txtText[3].color = Color.yellow;
        }
        if (PlayerPrefs.GetInt("Is5") == 1)
        {
            txtText[4].color = Color.yellow;
        }
        if (PlayerPrefs.GetInt("Is6") == 1)
        {
            txtText[5].color = Color.yellow;
        }
        if (PlayerPrefs.GetInt("Is7") == 1)
        {
            txtText[6].color = Color.yellow;
        }
        if (PlayerPrefs.GetInt("Is8") == 1)
        {
            txtText[7].color = Color.yellow;
        }
    }

    public void Btdongcoday()
    {
        PlayerPrefs.SetInt("Is1", 1);
        PlayerPrefs.Save();
    }

    public void Btdongco()
    {
        PlayerPrefs.SetInt("Is2", 1);
        PlayerPrefs.Save();
    }

    public void Btkhoiluong()
    {
        PlayerPrefs.SetInt("Is3", 1);
        PlayerPrefs.Save();
    }

    public void Btmasat()
    {
        PlayerPrefs.SetInt("Is4", 1);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// This method writes "Is8", which colors txtText[7]. Bttaylai, Bthtuong1 and Btthuong2 use
    /// "Is5" to "Is7".
    /// </summary>
    public void Btnhienlieu()
    {
        PlayerPrefs.SetInt("Is8", 1);
        PlayerPrefs.Save();
    }

    public void Bttaylai()
    {
        PlayerPrefs.SetInt("Is5", 1);
        PlayerPrefs.Save();
    }

    public void Bthtuong1()
    {
        PlayerPrefs.SetInt("Is6", 1);
        PlayerPrefs.Save();
    }

    public void Btthuong2()
    {
        PlayerPrefs.SetInt("Is7", 1);
        PlayerPrefs.Save();
    }

    public void SetDefault()
    {
        PlayerPrefs.SetInt("Is1", 0);
        PlayerPrefs.SetInt("Is2", 0);
        PlayerPrefs.SetInt("Is3", 0);
        PlayerPrefs.SetInt("Is4", 0);
        PlayerPrefs.SetInt("Is5", 0);
        PlayerPrefs.SetInt("Is6", 0);
        PlayerPrefs.SetInt("Is7", 0);
        PlayerPrefs.SetInt("Is8", 0);
        PlayerPrefs.Save();
    }
}
