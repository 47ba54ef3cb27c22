/*
 * Checks the parts that follow the player along z: camera, floor, aircraft spawner, cleanup and
 * barrack. Each test builds only the objects the part reads, sets the step and runs frames with
 * Run.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The camera, the floors, the aircraft spawner, the cleanup and the barrack around the player
public class WorldTests : SceneTest
{
	[Fact]
	public void CameraEasesToPlayerInStandbyAndSnapsInGame()
	{
		GameObject player = Player(100f);
		CameraMove cameraMove = Make<CameraMove>("Main Camera");
		cameraMove.player = player;
		cameraMove.marginY = 10f;
		cameraMove.marginZ = -20f;

		GlobalParam.nowStep = GlobalParam.STEP.GAMESTANDBY;
		Run(1);
		// The target is z 100 − 20 = 80, y 10; one 0.1 s standby frame moves 1/40 of the way from
		// the origin, looking down about 20 degrees.
		Assert.Equal(80f / 40f, cameraMove.transform.position.z, 3);
		Assert.Equal(10f / 40f, cameraMove.transform.position.y, 3);
		Assert.Equal(-0.342f, cameraMove.transform.forward.y, 3);

		GlobalParam.nowStep = GlobalParam.STEP.GAME;
		Run(1);
		Assert.Equal(80f, cameraMove.transform.position.z, 3);
		Assert.Equal(10f, cameraMove.transform.position.y, 3);
	}

	[Fact]
	public void FloorLeapsAheadOnceFarEnoughBehind()
	{
		GameObject player = Player(104f);
		FlooerController floor = Make<FlooerController>("Floor");
		floor.player = player;
		floor.floerHight = 100f;
		GlobalParam.nowStep = GlobalParam.STEP.GAME;
		Run(1);
		// With floerHight 100 the floor stays at 0 while the player is at 104 and leaps to 285
		// once it reaches 106.
		Assert.Equal(0f, floor.transform.position.z);

		player.transform.position = new Vector3(0f, 0f, 106f);
		Run(1);
		Assert.Equal(285f, floor.transform.position.z);
	}

	AirGenerate Spawner(GameObject player)
	{
		AirGenerate air = Make<AirGenerate>("AirGenerate");
		air.player = player;
		air.airForceObj = new[] { "Fighter", "Helicopter", "BackFighter" }.Select(name => Engine.Prefab(new GameObject(name))).ToArray();
		air.planeHight = 20f;
		air.frontAttackPos = 250f;
		air.backAttackPos = 60f;
		GlobalParam.nowStep = GlobalParam.STEP.GAME;
		return air;
	}

	[Theory]
	[InlineData(0, "Fighter(Clone)", 20f, 260f)]
	[InlineData(2, "BackFighter(Clone)", 60f, -50f)]
	public void AircraftSpawnsInFrontOrBehindByItsPrefab(int prefab, string name, float y, float z)
	{
		// A single row with 100 only on the chosen prefab makes that prefab the one spawned.
		GlobalParam.airFoceGeneratePar = new float[,] { { 0f, 0f, 0f } };
		GlobalParam.airFoceGeneratePar[0, prefab] = 100f;
		Spawner(Player(10f));
		Run(1);

		GameObject spawned = Engine.objects.Single(obj => obj.name == name);
		float[] lanes = prefab == 2 ? GlobalParam.randingPos : GlobalParam.starPos.Cast<float>().Take(3).ToArray();
		Assert.Contains(spawned.transform.position.x, lanes);
		// A front craft sits at planeHight 20 and 10 + 250 = 260; a back craft at 60 and 10 − 60 =
		// −50, its x from randingPos instead of the first three starPos.
		Assert.Equal(y, spawned.transform.position.y);
		Assert.Equal(z, spawned.transform.position.z);
		Assert.Equal(1, GlobalParam.airForceCount);
	}

	[Fact]
	public void AircraftSpawnsOncePerIntervalUpToTheCap()
	{
		GameObject player = Player(10f);
		Spawner(player);
		// Two frames at z 10 spawn one craft, a move to z 18 spawns the next, and none comes once
		// the count is at its cap.
		Run(2);
		Assert.Equal(1, GlobalParam.airForceCount);

		player.transform.position = new Vector3(0f, 0f, 18f);
		Run(1);
		Assert.Equal(2, GlobalParam.airForceCount);

		GlobalParam.airForceCount = GlobalParam.airFoceMaxCount[0];
		player.transform.position = new Vector3(0f, 0f, 40f);
		Run(1);
		Assert.Equal(GlobalParam.airFoceMaxCount[0], GlobalParam.airForceCount);
	}

	[Fact]
	public void CleanupRemovesObjectOnceThePlayerIsMoreThan30Past()
	{
		GameObject player = Player(29f);
		DelObj del = Make<DelObj>("Wreck");
		del.player = player;
		Run(1);
		// A destroyed object converts to false, so these asserts show that 29 past keeps the wreck
		// and 31 removes it.
		Assert.True(del.gameObject);

		player.transform.position = new Vector3(0f, 0f, 31f);
		Run(1);
		Assert.False(del.gameObject);
	}

	[Fact]
	public void BulletInBarrackTriggerLetsItsBodiesFall()
	{
		BarackPorl barrack = Make<BarackPorl>("Barrack");
		Rigidbody wall = Make<Rigidbody>("Wall");
		wall.isKinematic = true;
		// The null entry checks that an empty slot is passed over; a Rock tagged Object leaves the
		// wall kinematic while a Bullet frees it.
		barrack.obj = new[] { wall.gameObject, null };

		barrack.gameObject.SendMessage("OnTriggerEnter", Make<Collider>("Rock", "Object"));
		Assert.True(wall.isKinematic);
		barrack.gameObject.SendMessage("OnTriggerEnter", Make<Collider>("Bullet", "Bullet"));
		Assert.False(wall.isKinematic);
	}
}
