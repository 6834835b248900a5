/*
 * Hides the object it sits on when DisablePanelLevelUP is called; Start does nothing.
 */
using UnityEngine;

public class LevelUP : MonoBehaviour
{
    public void Start()
    {
    }

    public void DisablePanelLevelUP()
    {
        gameObject.SetActive(false);
    }
}
