/*
 * Finds its enemy type by matching the object name, with or without "(Clone)", to a row of
 * GlobalParam.enemyName, and takes hardness and flags from the tables. Renderers start hidden and
 * are shown once, when the enemy is within 200 units ahead of the player. Damage comes from Bullet
 * collisions or ExprobedDamage. Touching an Object-tagged collider kills at once, without adding
 * to destroyCount. Every death goes through DeadEnemy, which clears a matching lock slot, destroys
 * the object and gives back an air slot.
 */
using UnityEngine;

public class EnemyHit : MonoBehaviour {

	private int enemyNum;
	private float hardness;
	public GameObject destroyObj;
	public bool backAttackFlg;
	private bool airForceFlg;

	private GameObject player;
	private GameObject soundController;

	public int hitVirclAudio;
	public int hitManAudio;
	public int deadVirclAudio;

	private bool visibleFlg;
	// Set once the enemy is dead; its object is only destroyed at the end of the frame
	private bool deadFlg;

	// Use this for initialization
	void Start () {
		// If no row matches, enemyNum stays 0 and row 0's parameters are used.
		for(int i=0; i<GlobalParam.enemyName.GetLength(0);i++){
			if(this.gameObject.name == GlobalParam.enemyName[i,0] || this.gameObject.name == GlobalParam.enemyName[i,0]+"(Clone)"){
				enemyNum = i;
				// Column 1 "on" marks a rear attacker, and column 2 "Air" marks a unit counted in
				// airForceCount.
				if(GlobalParam.enemyName[i,1] == "on"){
					backAttackFlg = true;
				}
				if(GlobalParam.enemyName[i,2] == "Air"){
					airForceFlg = true;
				}
				break;
			}
		}
		
		hardness=GlobalParam.enemyParam [enemyNum, 0];

		player = GameObject.FindWithTag ("Player");
		soundController = GameObject.FindWithTag ("SoundController");

		//ゲーム開始時に姿を消すために実装ヒューマンエネミー処理
		if (this.gameObject.tag == "HumanEnemy") {
			SkinnedMeshRenderer[] ren = GetComponentsInChildren<SkinnedMeshRenderer>();
			//子オブジェクトのMeshRendererクラスを順に処理する
			for(int i=0; i < ren.Length;i++){
				//描画を消す
				ren[i].enabled = false;
			}
		}
		//メッシュ描画有りエネミー処理
		else {
			//子オブジェクトのRendererクラスを配列に格納する
			MeshRenderer[] ren = GetComponentsInChildren<MeshRenderer>();
			//子オブジェクトのMeshRendererクラスを順に処理する
			for(int i=0; i < ren.Length;i++){
				//描画を消す
				ren[i].enabled = false;
			}
		}

	}
	
	// Update is called once per frame
	void Update () {
		if (player) {
			//プレイヤーが一定の距離離れたら画面外に敵が出てくる
			if(player.transform.position.z > transform.position.z + 15.0f){
				// Rear attackers are spared because they start behind the player; EnemyMove type 3
				// clears backAttackFlg once it is in position.
				if(!backAttackFlg){
					DeadEnemy();
				}
			}
			//プレイヤーがエネミーに一定の距離近づいたら画面内に現れる
			if(transform.position.z - player.transform.position.z < 200f && !visibleFlg){
				//ヒューマンエネミー
				if (this.gameObject.tag == "HumanEnemy") {
					SkinnedMeshRenderer[] ren = GetComponentsInChildren<SkinnedMeshRenderer>();
					//子オブジェクトのMeshRendererクラスを順に処理する
					for(int i=0; i < ren.Length;i++){
						//描画を戻す
						ren[i].enabled = true;
					}
				}
				//メッシュ描画エネミー
				else {
					//メッシュレンダラー
					MeshRenderer[] ren = GetComponentsInChildren<MeshRenderer>();
					//子オブジェクトのMeshRendererクラスを順に処理する
					for(int i=0; i < ren.Length;i++){
						//描画を戻す
						ren[i].enabled = true;
					}
				}
				visibleFlg = true;
			}
		}
	}

	void OnCollisionEnter(Collision other){
		// Destroy only takes effect at frame end, so without this check a second hit in the same
		// frame would count the kill and play sounds twice.
		if(deadFlg){
			return;
		}
		if (other.gameObject.tag == "Bullet") {
			// Hardness can drop below zero; any value at or below 0 kills.
			int damage = other.gameObject.GetComponent<Damage> ().Damage;
			hardness -= damage;
			// Foot soldiers (types 0 and 1) play no hit sound; the others play the vehicle one.
			if(enemyNum!=0 && enemyNum!=1){
				soundController.SendMessage("SoundPlay",hitVirclAudio);
			}
		}
		else if(other.gameObject.tag == "Object") {
			// This path plays no death sound and does not add to destroyCount.
			GameObject obj = Instantiate (destroyObj, transform.position, transform.rotation)as GameObject;
			Destroy (obj, 1.5f);
			DeadEnemy();
		}
		//体力が０になったら処理
		if (hardness <= 0) {
			GameObject obj = Instantiate(destroyObj ,transform.position,transform.rotation)as GameObject;//破壊杉痕作成
			Destroy(obj,1.5f);
			GlobalParam.destroyCount ++;

			DeadEnemy ();
			if(enemyNum!=0 && enemyNum!=1){
				soundController.SendMessage("SoundPlay",deadVirclAudio);
			}
			else{
				// Foot soldiers use hitManAudio as their death sound.
				soundController.SendMessage("SoundPlay",hitManAudio);
			}
		}
	}

	void DeadEnemy(){
		if(deadFlg){
			return;
		}
		deadFlg = true;
		// Only Enemy-tagged objects have their lock slot searched.
		if (this.gameObject.tag == "Enemy") {
			//ロックが掛かっていれば解除する
			Unlock();
		}
		Destroy (this.gameObject);
		if (airForceFlg) {
			//航空戦力の数を調整
			GlobalParam.airForceCount--;
		}
	}
	//ロックが掛かっていれば解除する
	void Unlock(){
		// Clears only the first slot whose instance ID matches; empty slots are skipped.
		for (int i=0; i<GlobalParam.maxLockNum; i++) {
			if(GlobalParam.lockTarget[i]!=null){
				if(GlobalParam.lockTarget[i].GetInstanceID()== this.gameObject.GetInstanceID()){
					GlobalParam.lockTarget[i]=null;
					break;
				}
			}
		}
	}

	/// <summary>
	/// Uses the same kill path as a bullet hit but plays no hit sound when the enemy survives.
	/// </summary>
	void ExprobedDamage(int damage){
		if(deadFlg){
			return;
		}
		hardness -= damage;
		if (hardness <= 0) {
			GameObject obj = Instantiate(destroyObj ,transform.position,transform.rotation)as GameObject;//破壊杉痕作成
			Destroy(obj,1.5f);
			GlobalParam.destroyCount ++;

			if(enemyNum!=0 && enemyNum!=1){
				soundController.SendMessage("SoundPlay",deadVirclAudio);
			}
			else{
				soundController.SendMessage("SoundPlay",hitManAudio);
			}

			DeadEnemy();
		}
	}
}
