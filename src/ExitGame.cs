/*
 * Answers an exit prompt. Both buttons hide panelExit, and YesExit then calls Application.Quit,
 * which does nothing inside the editor.
 */
using UnityEngine;

public class ExitGame : MonoBehaviour
{
    public GameObject panelExit;

    private void Start()
    {
    }

    public void YesExit()
    {
        panelExit.gameObject.SetActive(false);
        Application.Quit();
    }

    public void NoExit()
    {
        panelExit.gameObject.SetActive(false);
    }
}
