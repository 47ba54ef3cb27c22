/*
 * Places the camera at fixed offsets from the player with a 20° pitch. It snaps there each frame
 * in GAME and eases there during GAMESTANDBY.
 */
using UnityEngine;

public class CameraMove : MonoBehaviour {

	public GameObject player;
	public float marginZ;
	public float marginX;
	public float marginY;

	public Vector3 GameRotate;




	// Use this for initialization
	void Start () {
	}

	// Update is called once per frame
	void Update () {
		if (GlobalParam.nowStep == GlobalParam.STEP.GAME) {
			//ゲーム中の挙動
			if (player) {
				transform.eulerAngles = new Vector3 (20.0f, 0.0f, 0.0f);

				transform.position =new Vector3(player.transform.position.x+marginX, player.transform.position.y +marginY, player.transform.position.z + marginZ);
			}
		}else if(GlobalParam.nowStep == GlobalParam.STEP.GAMESTANDBY){
			//ゲームスタンバイ中の動き
			if(player){
				Vector3 newPoint = new Vector3 ();
				// Each frame closes 1/40 of the remaining gap, so the approach depends on frame
				// rate. For example, a 40-unit gap becomes 39 after one frame.
				newPoint.x = Mathf.Lerp (transform.position.x, player.transform.position.x + marginX, (1.0f/40.0f));
				newPoint.y = Mathf.Lerp (transform.position.y, player.transform.position.y + marginY, (1.0f/40.0f));
				newPoint.z = Mathf.Lerp (transform.position.z, player.transform.position.z + marginZ, (1.0f/40.0f));
				transform.position = newPoint;
			}
			transform.eulerAngles = new Vector3(20.0f, 0.0f, 0.0f);
		}
	}
}
