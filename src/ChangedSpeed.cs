/*
 * Temporarily boosts the shared Plane's speed: TangToc adds 0.1 every 0.01 seconds while speed is
 * below tocdomax[Plan] + 5, and seven seconds later StopTangToc sets speed back to tocdomax[Plan].
 */
using UnityEngine;

public class ChangedSpeed : MonoBehaviour {
    private Plane plan;
    private Upgrades upgrades;
	// Use this for initialization
	void Start () {
        plan = Singleton<Plane>.Instance;
        upgrades = Singleton<Upgrades>.Instance;
    }
	
	public void TangToc() {
        plan.isTangToc = true;
        InvokeRepeating("ExitTangToc", 0.01f, 0.01f);
        Invoke("StopTangToc", 7f);
    }

    public void StopTangToc() {
        plan.speed = upgrades.tocdomax[PlayerPrefs.GetInt("Plan")];
        plan.isTangToc = false;
        // CancelInvoke with no argument stops every pending Invoke on this component, including
        // the repeating ExitTangToc.
        CancelInvoke();
    }

    public void ExitTangToc() {
        if (plan.speed < upgrades.tocdomax[PlayerPrefs.GetInt("Plan")] + 5f) {
            plan.speed = plan.speed + 0.1f;
        }
    }
}
