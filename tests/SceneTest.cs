using System;
using System.IO;
using System.Linq;
using System.Reflection.Emit;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from an empty scene, no saved prefs and GlobalParam as the game starts;
// it builds the few objects a job needs, as the example does, and runs frames.
public abstract class SceneTest
{
	readonly StringWriter output = new StringWriter();

	protected SceneTest()
	{
		Engine.Reset();
		// Runs GlobalParam's field initializers again (reflection runs a type initializer only once)
		DynamicMethod initialize = new DynamicMethod("InitializeGlobalParam", null, null, typeof(GlobalParam));
		ILGenerator il = initialize.GetILGenerator();
		il.Emit(OpCodes.Call, typeof(GlobalParam).TypeInitializer);
		il.Emit(OpCodes.Ret);
		initialize.Invoke(null, null);
		Console.SetOut(output);
	}

	protected static T Make<T>(string name, string tag = "Untagged") where T : Component, new()
	{
		GameObject obj = new GameObject(name);
		obj.tag = tag;
		return obj.AddComponent<T>();
	}

	protected static void Run(int frames, float deltaTime = 0.1f)
	{
		for (int i = 0; i < frames; i++) Engine.Step(deltaTime);
	}

	protected static int Count(string name)
	{
		return Engine.objects.Count(obj => obj.name == name);
	}

	protected static GameObject Player(float z)
	{
		GameObject player = new GameObject("Player");
		player.tag = "Player";
		player.transform.position = new Vector3(0f, 0f, z);
		return player;
	}

	// The object tagged SoundController; clip n is named "clip n"
	protected static void Sound()
	{
		GameObject sound = Make<AudioSource>("SoundController", "SoundController").gameObject;
		sound.AddComponent<SoundController>().clips = Enumerable.Range(0, 6).Select(n => new AudioClip { name = "clip" + n }).ToArray();
	}

	protected bool Played(int clip)
	{
		return output.ToString().Contains("sound clip" + clip + " plays");
	}

	// An empty weapon holder below the object, whose launcher spawns "Shell(Clone)"
	protected static GameObject Weapon(Component holder)
	{
		WeaponLauncher launcher = Make<WeaponLauncher>("Weapons");
		launcher.projectile = Engine.Prefab(new GameObject("Shell"));
		launcher.gameObject.AddComponent<EnemyFire>();
		launcher.transform.parent = holder.transform;
		return launcher.gameObject;
	}

	protected static GameObject Bullet(int damage)
	{
		Damage bullet = Make<Damage>("Bullet", "Bullet");
		bullet.Damage = damage;
		return bullet.gameObject;
	}
}
