using UnityEngine;

public class EnemyFire : MonoBehaviour {

	// Shoots every weapon on this object and below it
	void Fire(){
		WeaponLauncher[] launchers = GetComponentsInChildren<WeaponLauncher>();
		for(int i=0; i<launchers.Length; i++){
			launchers[i].Shoot();
		}
	}
}
