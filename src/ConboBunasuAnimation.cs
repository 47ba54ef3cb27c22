using UnityEngine;

public class ConboBunasuAnimation : MonoBehaviour {
	private float tweenTime;						//残弾テキスト項目別移動時間
	private float tweenAddTime;						//ゲーム開始からの時間

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
		//残弾テキスト項目別移動処理
		tweenAddTime += Time.deltaTime;
		// No action yet when the timer runs out, and tweenTime is never set, so it stays zero.
		if(tweenAddTime > tweenTime){

		}
	}
}
