using UnityEngine;

public class FlooerController : MonoBehaviour {

	//床オブジェクトの管理
	
	//プレイヤーオブジェクト
	public GameObject player;
	public float floerHight;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		//ゲーム中の動き
		if (GlobalParam.nowStep == GlobalParam.STEP.GAME && player) {
			//床オブジェクトがプレイヤーよりz座標が以前擦れば、床オブジェクトをプレイヤーの進行方向に瞬間移動
			if(transform.position.z - player.transform.position.z < floerHight * -1.05f){
				//床の位置関係調整
				transform.position += new Vector3 (0, 0, floerHight * 3 - 15.0f);
			}
		}
	}
}
