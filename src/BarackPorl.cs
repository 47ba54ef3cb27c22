/*
 * When a Bullet-tagged collider enters the trigger, every live kinematic body in obj is released
 * to physics.
 */
using UnityEngine;

public class BarackPorl : MonoBehaviour {
	
	public GameObject[] obj;
	
	void OnTriggerEnter(Collider other){
		//プレイヤーの弾にあったとき
		if (other.gameObject.tag =="Bullet") {
			for(int i=0;i<obj.Length;i++){
				if(obj[i]){
					if(obj[i].rigidbody.isKinematic == true){
						obj[i].rigidbody.isKinematic = false;
					}
				}
			}
		}
	}
}
