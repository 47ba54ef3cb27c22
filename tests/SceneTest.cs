using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from an empty scene, no saved prefs and GlobalParam as the game starts
public abstract class SceneTest
{
	protected SceneTest()
	{
		Engine.Reset();
		typeof(GlobalParam).TypeInitializer.Invoke(null, null);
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
}
