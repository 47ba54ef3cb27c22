/*
 * During the GAME step, spawns air enemies as the player advances along z, up to a per-difficulty
 * cap taken from GlobalParam.airFoceMaxCount. Each spawn first picks a prefab by weighted roll in
 * ObjChose, then a position in PosChose. That order is required because ObjChose sets starObjNum
 * and randingFlg, which PosChose reads. Rear-attack types appear behind the player at triple
 * height, and the others appear ahead of the player. airForceCount is raised here and lowered by
 * EnemyHit when an air unit dies, which frees a slot.
 */
using UnityEngine;

public class AirGenerate : MonoBehaviour {

	public GameObject player;
	public GameObject[] airForceObj;
	public float planeHight;
	public float backAttackPos;
	public float frontAttackPos;
	//オブジェクト生成する場所
	private Vector3 objPos;
	public float intervalZ = 7.0f;
	/// <summary>
	/// Set by ObjChose when the chosen type is listed in backAttackObj, and cleared by PosChose
	/// after one rear spawn.
	/// </summary>
	private bool randingFlg;

	private int starObjNum;

	/// <summary>
	/// Spawn threshold on the player's z; a spawn happens once player z plus intervalZ passes it.
	/// </summary>
	private float maxPlayerPos = 13.5f;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (GlobalParam.nowStep == GlobalParam.STEP.GAME && player) {
			//プレイヤーの位置により間隔テンポ良く制作
			if (player.transform.position.z + intervalZ > maxPlayerPos){
				// At the cap, the threshold is not advanced, so a spawn follows as soon as a slot
				// frees.
				if(GlobalParam.airForceCount < GlobalParam.airFoceMaxCount[GlobalParam.difficulty]){
					// Spawn threshold moves one interval past the next step, e.g. z 20 with
					// interval 7 gives count 3.86 and next threshold 34.
					float countNum = (player.transform.position.z + intervalZ) / intervalZ;
					maxPlayerPos = (countNum + 1.0f) * intervalZ;

					ObjChose();
					PosChose();
					//敵機の生成
					Instantiate(airForceObj[starObjNum], objPos, airForceObj[starObjNum].transform.rotation);
					GlobalParam.airForceCount++;
				}
			}

		}
	}
	//オブジェクトの位置を選択
	void PosChose(){
		int starPosNum=0;
		if (randingFlg) {
			starPosNum = Random.Range(0,GlobalParam.randingPos.Length);
			objPos = new Vector3(GlobalParam.randingPos[starPosNum], planeHight * 3.0f, player.transform.position.z - backAttackPos);
			randingFlg = false;
		} else {
			// Columns of starPos are candidate x positions, and the row is chosen by difficulty.
			starPosNum = Random.Range(0,GlobalParam.starPos.GetLength(1));
			objPos = new Vector3(GlobalParam.starPos[GlobalParam.difficulty, starPosNum], planeHight, player.transform.position.z + frontAttackPos);
		}
	}
	//生成するオブジェクトを選択
	void ObjChose(){
		// Roll is 0–9999, and weights are percentages scaled by 100. With weights 60 and 40, a
		// roll of 7200 first falls under the running sum at 10000, so index 1 is chosen. If the
		// weights sum below the roll, starObjNum keeps its previous value.
		int starObjRnd = Random.Range (0, 10000);
		float starObjSum = 0;
		for (int objNum = 0; objNum < GlobalParam.airFoceGeneratePar.GetLength (1); objNum++) {
			starObjSum += GlobalParam.airFoceGeneratePar[GlobalParam.difficulty,objNum] * 100.0f;
			if (starObjSum > starObjRnd) {
				starObjNum = objNum;
				//背後から攻撃するキャラかどうか判別
				for (int num = 0; num < GlobalParam.backAttackObj.Length; num++) {
					if (starObjNum == GlobalParam.backAttackObj [num]) {
						randingFlg = true;
						break;
					}
				}
				break;
			}
		}
	}
}
