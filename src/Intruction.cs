/*
 * Shows exactly one of two screens at a time. UIController activates the panel and then calls
 * ShowScreen1, so screen1 is shown first.
 */
using UnityEngine;

public class Intruction : Singleton<Intruction>
{
    public GameObject screen1;

    public GameObject screen2;

    private void Start()
    {
    }

    public void ShowScreen1()
    {
        screen1.SetActive(true);
        screen2.SetActive(false);
    }

    public void ShowScreen2()
    {
        screen1.SetActive(false);
        screen2.SetActive(true);
    }
}
