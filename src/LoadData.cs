/*
 * Declares an empty component that only inherits the shared Singleton behaviour.
 */
using UnityEngine;

public class LoadData : Singleton<LoadData> {
	
}
