// The start: does the host's part. It builds the objects that the game's scene would hold, with
// the game's own scripts and their fields set as the inspector would, runs frames of the engine
// stand-in, and plays from outside only what the rest of the game does: the start button's press,
// the standby's end, the player's driving, the time running down, bullet hits, a treasure and
// the game's end.
using UnityEngine;

const float frame = 1f / 30f;

// The GameObject constructor adds the object to Engine.objects, so anything made here is in the
// scene unless Engine.Prefab later takes it out.
GameObject Make(string name, string tag = "Untagged", GameObject parent = null)
{
	GameObject obj = new GameObject(name);
	obj.tag = tag;
	if (parent != null) obj.transform.parent = parent.transform;
	return obj;
}

// An inactive label stays in the scene list, but Step skips its scripts because activeInHierarchy
// is false.
GameObject Label(string name, bool active = true, GameObject parent = null)
{
	GameObject obj = Make(name, "Untagged", parent);
	obj.AddComponent<UILabel>();
	obj.SetActive(active);
	return obj;
}

GameObject player = Make("Player", "Player");
Rigidbody playerBody = player.AddComponent<Rigidbody>();
playerBody.useGravity = false;

GameObject sound = Make("SoundController", "SoundController");
sound.AddComponent<AudioSource>();
string[] clipNames = { "hitVehicle", "deadVehicle", "deadMan", "missile", "tankMissile", "combo" };
// The order of this array fixes the indices that SoundPlay(n) plays. For example, 0 is
// "hitVehicle", 3 is "missile" and 5 is "combo", matching the audio numbers set on the enemies and
// the HUD below.
sound.AddComponent<SoundController>().clips = System.Array.ConvertAll(clipNames, clipName => new AudioClip { name = clipName });

GameObject mainCamera = Make("Main Camera", "MainCamera");
mainCamera.AddComponent<Camera>();
mainCamera.transform.position = new Vector3(0f, 30f, -60f);
CameraMove cameraMove = mainCamera.AddComponent<CameraMove>();
cameraMove.player = player;
cameraMove.marginY = 10f;
cameraMove.marginZ = -20f;

for (int i = 0; i < 3; i++)
{
	FlooerController floor = Make("Floor").AddComponent<FlooerController>();
	floor.player = player;
	floor.floerHight = 100f;
	// The three floors start at z 0, 95 and 190.
	floor.transform.position = new Vector3(0f, 0f, i * 95f);
}

// Out of the scene, these prefabs run no scripts; Instantiate copies them when needed.
GameObject debris = Engine.Prefab(Make("Debris"));
GameObject enemyMissile = Engine.Prefab(Make("EnemyMissile"));

// EnemyFire.Fire calls Shoot on every WeaponLauncher under this holder. The launcher's projectile
// points at the shared enemyMissile prefab, which lies outside any copied tree, so spawned enemies
// keep pointing at that same prefab.
GameObject Weapon(GameObject holder)
{
	GameObject weapons = Make("Weapons", "Untagged", holder);
	weapons.AddComponent<EnemyFire>();
	Make("Launcher", "Untagged", weapons).AddComponent<WeaponLauncher>().projectile = enemyMissile;
	return weapons;
}

// An enemy named as its GlobalParam.enemyName row
GameObject Enemy(string name, string tag, Vector3 moveVec)
{
	GameObject enemy = Make(name, tag);
	enemy.AddComponent<Rigidbody>().useGravity = false;
	if (tag == "HumanEnemy")
	{
		Make("Body", "Untagged", enemy).AddComponent<SkinnedMeshRenderer>();
		enemy.AddComponent<Animation>();
	}
	else
	{
		Make("Body", "Untagged", enemy).AddComponent<MeshRenderer>();
	}
	EnemyHit hit = enemy.AddComponent<EnemyHit>();
	hit.destroyObj = debris;
	hit.hitVirclAudio = 0;
	hit.deadVirclAudio = 1;
	hit.hitManAudio = 2;
	EnemyMove move = enemy.AddComponent<EnemyMove>();
	move.moveVec = moveVec;
	move.waitTime = 0.5f;
	move.moveTime = 1f;
	move.attackTime = 0.5f;
	move.targetPosY = 30f;
	move.enemyMissileAudio = 3;
	move.enemyTankMissileAudio = 4;
	move.subObj = Weapon(enemy);
	move.subObj2 = Weapon(enemy);
	return enemy;
}

AirGenerate air = Make("AirGenerate").AddComponent<AirGenerate>();
air.player = player;
air.planeHight = 20f;
air.frontAttackPos = 250f;
air.backAttackPos = 60f;
// The order must match GlobalParam's columns: spawn chances of 60/30/10 percent at difficulty 0.
// BackFighter's index 2 matches backAttackObj.
air.airForceObj = new[] {
	Engine.Prefab(Enemy("Fighter", "Enemy", new Vector3(0f, 0f, -1f))),
	Engine.Prefab(Enemy("Helicopter", "Enemy", Vector3.up)),
	Engine.Prefab(Enemy("BackFighter", "Enemy", Vector3.forward)),
};

// The tank and the soldier sit in the scene from the start, at z 120 and z 60, rather than being
// spawned.
Enemy("Tank", "Enemy", new Vector3(0f, 0f, -1f)).transform.position = new Vector3(0f, 0f, 120f);
GameObject soldier = Enemy("Soldier", "HumanEnemy", Vector3.forward);
soldier.transform.position = new Vector3(10f, 0f, 60f);
// Deactivating the first weapon holder stops its scripts, and GetComponentsInChildren then skips
// it, so only subObj2 stays live.
soldier.GetComponent<EnemyMove>().subObj.SetActive(false);

GameObject gui = Make("GUI");
GUIController hud = gui.AddComponent<GUIController>();
hud.player = player;
hud.soundController = sound;
hud.conboTime = 3f;
hud.ShowTime = 1f;
hud.comboAudio = 5;
hud.scoreLabel = Label("Score");
hud.timeLabel = Label("Time");
hud.distanceLabel = Label("Distance");
hud.haveGoldObj = Label("Gold");
hud.TitleGoldObj = Label("TitleGold");
hud.TitleBestScoreObj = Label("TitleBestScore");
hud.comboObj = Make("Combo");
hud.comboObj.AddComponent<Animation>();
hud.comboText = Label("ComboNum", true, hud.comboObj);
hud.comboText.AddComponent<Animation>();
hud.comboObj.SetActive(false);
hud.AddGoldText = Label("AddGold", false);
hud.AddTimeText = Label("AddTime", false);
// A single label serves as both the bonus text and the bonus object.
hud.bunasText = hud.bunasObj = Label("Bonus", false);
hud.missileTarget = Make("MissileTarget");
hud.missileTarget.SetActive(false);

Make("StepController").AddComponent<StepController>();
GameStart startButton = Make("StartButton").AddComponent<GameStart>();
startButton.tyutorealObj = Make("Tutorial");
startButton.tyutorealObj.SetActive(false);

GameObject bullet = Make("Bullet", "Bullet");
// Each simulated hit carries 10 damage.
bullet.AddComponent<Damage>().Damage = 10;

string Text(GameObject label) { return label.GetComponent<UILabel>().text; }

// nextLine persists across Frames calls and marks when the next status line is due. That gives one
// line on the first frame and then one per simulated second.
float nextLine = 0f;
void Frames(float seconds, System.Action host)
{
	for (float t = 0f; t < seconds; t += frame)
	{
		// The host runs before Step, so its changes are seen by that same frame's Start and
		// Update.
		if (host != null) host();
		Engine.Step(frame);
		// Time.time keeps counting across all calls, so the check uses absolute seconds.
		if (Time.time < nextLine) continue;
		nextLine += 1f;
		System.Console.WriteLine("{0,2:F0}s {1,-11} player z {2,5:F1} camera {3} aircraft {4} destroyed {5,2} | time {6} distance {7} score {8} combo {9} money {10} title gold {11} best {12}",
			Time.time, GlobalParam.nowStep, player.transform.position.z, mainCamera.transform.position,
			GlobalParam.airForceCount, GlobalParam.destroyCount, Text(hud.timeLabel), Text(hud.distanceLabel),
			Text(hud.scoreLabel), Text(hud.comboText), Text(hud.haveGoldObj), Text(hud.TitleGoldObj), Text(hud.TitleBestScoreObj));
	}
}

// The title, then its button (a saved "trutreal" key: no tutorial)
PlayerPrefs.SetInt("trutreal", 1);
Frames(1f, null);
startButton.GameStartButton();
Frames(2f, null);

// The standby's countdown ends; the player drives, the time runs down, a bullet hits an enemy every half second
GlobalParam.nextStep = GlobalParam.STEP.GAME;
// At 30 units per second, the player is about 300 along z after the ten seconds.
playerBody.velocity = new Vector3(0f, 0f, 30f);
float nextHit = Time.time + 0.5f;
Frames(10f, () => {
	// The host stands in for the game's own clock and odometer: over ten seconds, gameTime drops
	// from 60 to about 50.
	GlobalParam.gameTime -= frame;
	GlobalParam.distance = player.transform.position.z;
	// Frames between hits return here, so the hit and the bonus check below run only every half
	// second.
	if (Time.time < nextHit) return;
	nextHit += 0.5f;
	// HumanEnemy is tried first, so the soldier is hit before any other enemy. FindWithTag returns
	// the first active object in scene order, and ended objects have left that list.
	GameObject target = GameObject.FindWithTag("HumanEnemy") ?? GameObject.FindWithTag("Enemy");
	// The implicit bool skips the hit when nothing tagged is left.
	if (target) target.SendMessage("OnCollisionEnter", new Collision(bullet));
	// This runs only on hit frames, and it sends again on each later hit while the count stays at
	// 3.
	if (GlobalParam.destroyCount == 3) gui.SendMessage("ShowTrejearBunas");
});

// The game's end
GlobalParam.nextStep = GlobalParam.STEP.GAMEEND;
playerBody.velocity = Vector3.zero;
Frames(2f, null);
// Prints the totals that the game's end leaves in GlobalParam.
System.Console.WriteLine("bonus {0}, money {1}, max combo {2}", GlobalParam.bunas, GlobalParam.money, GlobalParam.maxComboCount);
