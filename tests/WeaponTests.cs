/*
 * Checks the missile's aim, the auto-fire rate and how the NGUI viewport fits its camera, each
 * built alone in an empty scene and stepped at 0.1 s a frame.
 */
using UnityEngine;
using Xunit;

// The player's missile and auto-fire, and the NGUI viewport camera
public class WeaponTests : SceneTest
{
	// With no enemy the missile flies straight on
	[Theory]
	[InlineData(true, 3.536f, 3.536f)]
	[InlineData(false, 0f, 5f)]
	public void MissileFliesAtTheFirstEnemy(bool enemy, float x, float z)
	{
		// From the origin toward (10, 0, 10) at speed 5, the velocity is 5 / √2 ≈ 3.536 on both x
		// and z.
		if (enemy) new GameObject("Tank") { tag = "Enemy" }.transform.position = new Vector3(10f, 0f, 10f);
		SSMisille missile = Make<SSMisille>("Missile");
		missile.gameObject.AddComponent<Rigidbody>().isKinematic = true;
		missile.speed = 5f;
		Run(1);
		Assert.Equal(x, missile.rigidbody.velocity.x, 3);
		Assert.Equal(z, missile.rigidbody.velocity.z, 3);
	}

	[Fact]
	public void AutoFireShootsNoFasterThanTheLauncherRate()
	{
		SSPrint gun = Make<SSPrint>("Gun");
		WeaponLauncher launcher = gun.gameObject.AddComponent<WeaponLauncher>();
		launcher.projectile = Engine.Prefab(new GameObject("Shell"));
		launcher.fireRate = 0.25f;
		// Ten frames of 0.1 s make 1 s, in which a 0.25 s rate allows four shots.
		Run(10);
		Assert.Equal(4, Count("Shell(Clone)"));
	}

	[Fact]
	public void ViewportFitsItsCameraBetweenTheAnchors()
	{
		Make<Camera>("Main Camera", "MainCamera");
		UIViewport viewport = Make<Camera>("Viewport Camera").gameObject.AddComponent<UIViewport>();
		viewport.topLeft = new GameObject("TopLeft").transform;
		viewport.topLeft.position = new Vector3(-2.5f, 2.5f, 10f);
		viewport.bottomRight = new GameObject("BottomRight").transform;
		viewport.bottomRight.position = new Vector3(2.5f, -2.5f, 10f);
		viewport.fullSize = 4f;
		Run(1);
		Assert.Equal(new Rect(0.3125f, 0.25f, 0.375f, 0.5f), viewport.camera.rect);
		// orthographicSize 2 is fullSize 4 times the rect height 0.5.
		Assert.Equal(2f, viewport.camera.orthographicSize);
	}
}
