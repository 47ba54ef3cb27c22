using UnityEngine;

public class SSMisille : MonoBehaviour {

	private GameObject enemy;
	public float speed;

	void Start () {
		// Takes the first object tagged Enemy once at start; the target is never re-acquired.
		enemy = GameObject.FindWithTag ("Enemy");
	}

	void Update () {
		// With no target, or once it is destroyed, the missile flies straight on.
		if (enemy) {
			transform.LookAt (enemy.transform.position);
		}
		rigidbody.velocity = transform.forward * speed;
	}
}
