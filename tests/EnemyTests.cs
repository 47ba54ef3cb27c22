using UnityEngine;
using Xunit;

// Enemies: hits, kills and removal (EnemyHit), and their moves and fire (EnemyMove)
public class EnemyTests : SceneTest
{
	// An enemy named as its GlobalParam.enemyName row, at z, with a body to show and a debris prefab
	static EnemyHit Enemy(string name, float z, string tag = "Enemy")
	{
		EnemyHit enemy = Make<EnemyHit>(name, tag);
		enemy.transform.position = new Vector3(0f, 0f, z);
		// The debris is made a prefab, which takes it out of the scene, so Count("Debris(Clone)")
		// sees only the copies a kill spawns.
		enemy.destroyObj = Engine.Prefab(new GameObject("Debris"));
		enemy.hitVirclAudio = 0;
		enemy.deadVirclAudio = 1;
		enemy.hitManAudio = 2;
		// The renderer sits on a child named Body, which Body() reaches through
		// GetComponentsInChildren. Human enemies get the skinned kind, as the example's Enemy
		// builder also does.
		Renderer body = tag == "HumanEnemy" ? Make<SkinnedMeshRenderer>("Body") : Make<MeshRenderer>("Body");
		body.transform.parent = enemy.transform;
		return enemy;
	}

	static Renderer Body(EnemyHit enemy) { return enemy.GetComponentsInChildren<Renderer>()[0]; }

	[Fact]
	public void BulletsWearDownTankUntilItDiesWithDebrisSoundAndScore()
	{
		Sound();
		GameObject player = Player(0f);
		EnemyHit tank = Enemy("Tank", 250f);
		// The same tank at z 250 is hidden while the player is at 0, and shown once the player
		// moves to 60.
		Run(1);
		Assert.False(Body(tank).enabled);
		player.transform.position = new Vector3(0f, 0f, 60f);
		Run(1);
		Assert.True(Body(tank).enabled);

		// The tank's enemyParam hardness is 10. One 6-damage bullet leaves it alive (6 < 10) with
		// clip 0; the second reaches 12, which kills it.
		tank.gameObject.SendMessage("OnCollisionEnter", new Collision(Bullet(6)));
		Assert.True(Played(0));
		Assert.Equal(0, Count("Debris(Clone)"));
		tank.gameObject.SendMessage("OnCollisionEnter", new Collision(Bullet(6)));
		Assert.Equal(1, GlobalParam.destroyCount);
		Assert.True(Played(1));
		// Destroy lands at the end of a frame, so the tank still tests true until a frame runs.
		Run(1);
		Assert.False(tank);
		Assert.Equal(1, Count("Debris(Clone)"));
		Run(1, 1.5f);
		Assert.Equal(0, Count("Debris(Clone)"));
	}

	[Fact]
	public void SoldierDiesWithTheHumanSoundOnly()
	{
		Sound();
		Player(0f);
		EnemyHit soldier = Enemy("Soldier", 50f, "HumanEnemy");
		Run(1);
		// The soldier's hardness is 1, so a single 1-damage bullet kills it. Only the human clip 2
		// may play.
		soldier.gameObject.SendMessage("OnCollisionEnter", new Collision(Bullet(1)));
		Assert.Equal(1, GlobalParam.destroyCount);
		Assert.True(Played(2));
		Assert.False(Played(0) || Played(1));
	}

	[Fact]
	public void BlastKillOfLockedAircraftFreesItsSlotAndTheAircraftCount()
	{
		Sound();
		Player(0f);
		EnemyHit other = Enemy("Tank", 50f);
		// The clone suffix matches how Instantiate names a spawned aircraft. The Fighter row's
		// hardness is 3, so the first 2-damage blast leaves it alive and the second (total 4)
		// kills it.
		EnemyHit fighter = Enemy("Fighter(Clone)", 50f);
		GlobalParam.airForceCount = 2;
		GlobalParam.lockTarget[1] = other.gameObject;
		GlobalParam.lockTarget[3] = fighter.gameObject;
		Run(1);

		fighter.gameObject.SendMessage("ExprobedDamage", 2);
		Assert.Equal(0, GlobalParam.destroyCount);
		fighter.gameObject.SendMessage("ExprobedDamage", 2);
		Assert.Equal(1, GlobalParam.destroyCount);
		Assert.Null(GlobalParam.lockTarget[3]);
		// Only the killed aircraft's slot is cleared, and the other lock stays put.
		Assert.Same(other.gameObject, GlobalParam.lockTarget[1]);
		Assert.Equal(1, GlobalParam.airForceCount);
	}

	[Fact]
	public void CollisionWithAnObjectDestroysTheEnemyWithoutScore()
	{
		Sound();
		Player(0f);
		EnemyHit tank = Enemy("Tank", 50f);
		Run(1);
		// A rock tagged "Object" ends the tank with debris but adds nothing to destroyCount.
		tank.gameObject.SendMessage("OnCollisionEnter", new Collision(new GameObject("Rock") { tag = "Object" }));
		Run(1);
		Assert.False(tank);
		Assert.Equal(0, GlobalParam.destroyCount);
		Assert.Equal(1, Count("Debris(Clone)"));
	}

	[Fact]
	public void PassedEnemyIsRemovedUnlessItIsABackAttacker()
	{
		Sound();
		// The player at 70 is already past both enemies at 50. Only BackFighter's enemyName row
		// has back attack "on", so it is the one kept.
		Player(70f);
		EnemyHit fighter = Enemy("Fighter", 50f);
		EnemyHit backFighter = Enemy("BackFighter", 50f);
		GlobalParam.airForceCount = 2;
		Run(2);
		Assert.False(fighter);
		Assert.True(backFighter);
		Assert.Equal(1, GlobalParam.airForceCount);
	}

	[Fact]
	public void TankWaitsInStandbyThenDrivesAndFiresBothWeaponsOnce()
	{
		Sound();
		Player(0f);
		EnemyMove tank = Make<EnemyMove>("Tank", "Enemy");
		tank.gameObject.AddComponent<Rigidbody>();
		tank.moveVec = new Vector3(0f, 0f, -1f);
		tank.waitTime = 0.5f;
		tank.moveTime = 1f;
		tank.enemyTankMissileAudio = 4;
		tank.subObj = Weapon(tank);
		tank.subObj2 = Weapon(tank);
		GlobalParam.nowStep = GlobalParam.STEP.GAMESTANDBY;
		// In GAMESTANDBY the tank stays still, however many frames run.
		Run(10);
		Assert.Equal(0f, tank.rigidbody.velocity.z);

		GlobalParam.nowStep = GlobalParam.STEP.GAME;
		Run(1, 0.6f);
		// Tank move speed 4 (enemyParam row 2) times moveVec.z of -1 gives -4. After 0.6 s at that
		// speed the tank sits at z -2.4.
		Assert.Equal(-4f, tank.rigidbody.velocity.z);
		Run(1, 0.6f);
		Assert.Equal(-2.4f, tank.transform.position.z, 3);
		Assert.Equal(1, Count("Shell(Clone)"));
		Assert.True(Played(4));
		Run(1, 1.1f);
		Run(5);
		// A later round of fire adds exactly one more shell.
		Assert.Equal(2, Count("Shell(Clone)"));
	}

	// A raised soldier away from the origin turns level: to the player (type 5) or along moveVec (type 6)
	[Theory]
	[InlineData(5, -0.894f, -0.447f)]
	[InlineData(6, 1f, 0f)]
	public void SoldierTurnsLevelToThePlayerOrAlongItsWay(int moveType, float x, float z)
	{
		Player(0f);
		EnemyMove soldier = Make<EnemyMove>("Soldier", "HumanEnemy");
		soldier.gameObject.AddComponent<Rigidbody>();
		soldier.transform.position = new Vector3(100f, 10f, 50f);
		soldier.moveTypeOverRide = moveType;
		soldier.moveVec = new Vector3(1f, 0f, 0f);
		soldier.subObj2 = Weapon(soldier);
		GlobalParam.nowStep = GlobalParam.STEP.GAME;
		Run(100);
		Assert.Equal(x, soldier.transform.forward.x, 3);
		Assert.Equal(0f, soldier.transform.forward.y, 3);
		Assert.Equal(z, soldier.transform.forward.z, 3);
	}

	[Fact]
	public void BackAttackerClosesToAheadOfThePlayerThenStopsBeingOne()
	{
		Sound();
		Player(0f);
		EnemyHit backFighter = Enemy("BackFighter", -60f);
		EnemyMove move = backFighter.gameObject.AddComponent<EnemyMove>();
		backFighter.gameObject.AddComponent<Rigidbody>();
		move.subObj = Weapon(backFighter);
		GlobalParam.nowStep = GlobalParam.STEP.GAME;
		Run(2);
		Assert.True(backFighter.backAttackFlg);
		Assert.Equal(50f, move.rigidbody.velocity.z, 1);

		Run(60);
		// Once the back attacker is 200 or more ahead, it stops being one, having fired a single
		// shell.
		Assert.True(backFighter.transform.position.z >= 200f);
		Assert.False(backFighter.backAttackFlg);
		Assert.Equal(1, Count("Shell(Clone)"));
	}
}
