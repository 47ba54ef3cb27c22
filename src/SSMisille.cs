using UnityEngine;

public class SSMisille : MonoBehaviour {

	private GameObject enemy;
	public float speed;

	void Start () {
		// Takes the first object tagged Enemy once at start; the target is never re-acquired.
		enemy = GameObject.FindWithTag ("Enemy");
	}

	void Update () {
		transform.LookAt (enemy.transform.position);
		rigidbody.velocity = transform.forward * speed;
	}
}
