using UnityEngine;

public class StepController : MonoBehaviour {

	// Update is called once per frame
	void Update () {
		// Hands the step that was asked for on to the one every script reads
		if (GlobalParam.nowStep != GlobalParam.nextStep) {
			GlobalParam.nowStep = GlobalParam.nextStep;
		}
	}
}
