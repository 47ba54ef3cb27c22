using UnityEngine;

//指定オブジェクトよりプレイヤーオブジェクトが一定以上進んでいる場合オブジェクトを削除する
public class DelObj : MonoBehaviour {

	public GameObject player;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		//一定の距離離れたオブジェクトは壊れるようにしました
		if(player.transform.position.z > transform.position.z + 30.0f){
			// Removes itself once the player is more than 30 units past it in z.
			Destroy(this.gameObject);
		}
	}
}
