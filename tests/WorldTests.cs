using UnityEngine;
using Xunit;

// The camera, the floors, the aircraft spawner and the cleanup around the player
public class WorldTests : SceneTest
{
	[Fact]
	public void CameraSnapsToPlayerInGameAndEasesInStandby()
	{
		GameObject player = new GameObject("Player");
		player.transform.position = new Vector3(0f, 0f, 100f);
		CameraMove cameraMove = Make<CameraMove>("Main Camera");
		cameraMove.player = player;
		cameraMove.marginY = 10f;
		cameraMove.marginZ = -20f;

		GlobalParam.nowStep = GlobalParam.STEP.GAMESTANDBY;
		GlobalParam.nextStep = GlobalParam.STEP.GAMESTANDBY;
		Run(1);
		Assert.Equal(80f / 40f, cameraMove.transform.position.z, 3);
		Assert.Equal(-0.342f, cameraMove.transform.forward.y, 3);

		GlobalParam.nowStep = GlobalParam.STEP.GAME;
		Run(1);
		Assert.Equal(80f, cameraMove.transform.position.z, 3);
		Assert.Equal(10f, cameraMove.transform.position.y, 3);
	}
}
