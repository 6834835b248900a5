/*
 * Shows the plane chosen by the saved Plan index: it sets one of five sprites, and among the first
 * four children it shows only the child matching Plan, with its Animator off until
 * ChangedStartAnimation turns it on.
 */
using UnityEngine;

public class ChangedSpritePlan : MonoBehaviour {
    public Sprite[] plan;
    private Upgrades upgrades;
    private SpriteRenderer spriteRender;
    // Use this for initialization
    void Start () {
        upgrades = Singleton<Upgrades>.Instance;
        spriteRender = GetComponent<SpriteRenderer>();
        ChangedSprite();
    }

    public void ChangedSprite() {
        // A Plan outside 0 to 4 leaves the current sprite unchanged.
        switch (PlayerPrefs.GetInt("Plan")) {
            case 0: spriteRender.sprite = plan[0]; break;
            case 1: spriteRender.sprite = plan[1]; break;
            case 2: spriteRender.sprite = plan[2]; break;
            case 3: spriteRender.sprite = plan[3]; break;
            case 4: spriteRender.sprite = plan[4]; break;
        }
        // Only children 0 through Plan are touched. For example, Plan 2 hides children 0 and 1 and
        // shows child 2, while child 3 keeps its state. Plan 4 shows no child.
        for(int i = 0; i < PlayerPrefs.GetInt("Plan") + 1; i++) {
            if (i < 4) {
                if (i == PlayerPrefs.GetInt("Plan")) {
                    gameObject.transform.GetChild(i).gameObject.SetActive(true);
                    gameObject.transform.GetChild(i).GetComponent<Animator>().enabled = false;
                }
                else {
                    gameObject.transform.GetChild(i).gameObject.SetActive(false);
                    gameObject.transform.GetChild(i).GetComponent<Animator>().enabled = false;
                }
            }
        }
    }

    public void ChangedStartAnimation() {
        // Plan 4 has no animated child, so both toggles skip it.
        if(PlayerPrefs.GetInt("Plan") < 4) {
            gameObject.transform.GetChild(PlayerPrefs.GetInt("Plan")).GetComponent<Animator>().enabled = true;
        }
    }

    public void ChangedEndAnimation() {
        if (PlayerPrefs.GetInt("Plan") < 4) {
            gameObject.transform.GetChild(PlayerPrefs.GetInt("Plan")).GetComponent<Animator>().enabled = false;
        }
    }
}
