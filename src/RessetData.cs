/*
 * Resset deletes four saved progress keys, then has Upgrades reset its own data.
 */
using UnityEngine;

public class RessetData : Singleton<RessetData> {

	// Use this for initialization
	void Start () {
	
	}
	public void Resset(){
		PlayerPrefs.DeleteKey("Distance");
		PlayerPrefs.DeleteKey("City");
		PlayerPrefs.DeleteKey("PhanTram");
		PlayerPrefs.DeleteKey("Day");
		Singleton<Upgrades>.Instance.ResetData();
	}
	
}
