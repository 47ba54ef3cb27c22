using UnityEngine;

public class SSPrint : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Fires every frame; any rate limit must come from WeaponLauncher.
		GetComponent<WeaponLauncher> ().Shoot ();
	}
}
