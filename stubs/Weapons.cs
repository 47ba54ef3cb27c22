// Replacement for the weapon system package that the game uses, not that package itself: a
// launcher that spawns its projectile, and the damage that a projectile carries.
using UnityEngine;

public class WeaponLauncher : MonoBehaviour
{
	public GameObject projectile;
	// Seconds between two shots
	public float fireRate = 0.1f;

	float nextShotTime;

	// Spawns the projectile at the launcher, no more often than the fire rate
	public void Shoot()
	{
		if (Time.time < nextShotTime) return;
		nextShotTime = Time.time + fireRate;
		Instantiate(projectile, transform.position, transform.rotation);
	}
}

// C# lets a member share its class's name only when it is inherited
public class DamageBase : MonoBehaviour
{
	public int Damage;
}

public class Damage : DamageBase
{
}
