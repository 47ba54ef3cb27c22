/*
 * Runs one enemy's behaviour every frame except during GAMESTANDBY, choosing among patterns 0–7 by
 * moveType. Type and speed come from the GlobalParam.enemyParam row matched by name unless an
 * override is not -1. Patterns use timers built from Time.deltaTime: waitTime before moving,
 * moveTime before firing or turning, and attackTime before shooting. Firing sends "Fire" to subObj
 * or subObj2 and a SoundPlay index to the sound controller, and enemy type 2 uses the tank sound.
 * attackFlg limits each pattern to one volley, and subObj2 adds a second shot one second later
 * through AddFire.
 */
using UnityEngine;

public class EnemyMove : MonoBehaviour {


	//移動間隔の計測
	private float moveAddTime;
	public float moveTime;

	//移動間隔の計測
	private float attackAddTime;
	public float attackTime;

	//攻撃を何回行ったかのフラグ
	private bool attackFlg;	

	//待ち時間
	private float waitAddTime;
	public float waitTime;

	//移動方向
	public Vector3 moveVec;

	//複数武器を格納した空のゲームオブジェクト
	public GameObject subObj;
	public GameObject subObj2;

	//攻撃を行う時の目標の高さ
	public float targetPosY;

	//エネミーの種類
	private int enemyNum;
	//対エネミーパラメーター
	private int moveType;
	private float moveSpeed;
	private float attackType;

	/// <summary>
	/// Set once by type 3 when it reaches its target z; after that it stops approaching.
	/// </summary>
	private bool stanbyFlg;
	private int rand;
	/// <summary>
	/// z stays 0 until first assigned, which type 3 uses to pick its x offset.
	/// </summary>
	private Vector3 targetPos;

	private GameObject player;
	private GameObject soundController;

	//複数の挙動を利用するエネミー用の強制オーバーライド
	public int moveTypeOverRide=-1;
	public int moveSpeedOverRide=-1;

	//サウンド番号管理
	public int enemyMissileAudio;
	public int enemyTankMissileAudio;

	void Start () {
		//クローンゲームオブジェクトと名前が一緒な場所を探す

		for(int i=0; i<GlobalParam.enemyName.GetLength(0);i++){
			if(this.gameObject.name == GlobalParam.enemyName[i,0] || this.gameObject.name == GlobalParam.enemyName[i,0]+"(Clone)"){
				enemyNum = i;

				break;
			}
		}
		soundController = GameObject.FindWithTag ("SoundController");
		if(moveTypeOverRide == -1){

			// Columns of enemyParam are hardness, move type, speed and attack type.
			moveType = (int)GlobalParam.enemyParam [enemyNum, 1];
		}else{
			moveType = moveTypeOverRide;
		}

		if(moveSpeedOverRide == -1){
			moveSpeed = GlobalParam.enemyParam [enemyNum, 2];
		}else{
			moveSpeed = moveSpeedOverRide;
		}
		attackType = GlobalParam.enemyParam [enemyNum, 3];

		player = GameObject.FindWithTag ("Player");

		// Types 0 and 4 fall under gravity; type 4 switches it off when it lifts.
		if (moveType == 4 || moveType == 0) {
			rigidbody.useGravity = true;

		}
	}
	
	// Update is called once per frame
	void Update () {
		//ゲームスタンバイ中の動き
		if (GlobalParam.nowStep != GlobalParam.STEP.GAMESTANDBY) {
			EnemyAction();
		}

	}

	//挙動の種類を分けた
	void EnemyAction(){
		switch (moveType) {
		//動かなず、攻撃も行わない
		case 0:
			 
				break;
				//真っ直ぐ動いて、射撃
		case 1:			
			//一定時間停止の処理
			waitAddTime = waitAddTime + Time.deltaTime;
			// moveAddTime counts only after the wait, so the shot comes about waitTime plus
			// moveTime after start.
			if(waitAddTime > waitTime){
				//真っ直ぐ移動処理
				//移動間隔計測
				moveAddTime = moveAddTime + Time.deltaTime;
				//移動時間経過後、攻撃処理
				if(moveAddTime > moveTime && !attackFlg ){
					if(subObj){
						subObj.SendMessage ("Fire");
					}
					if(enemyNum==2){
						soundController.SendMessage("SoundPlay",enemyTankMissileAudio);
					}
					else{
						soundController.SendMessage("SoundPlay",enemyMissileAudio);
					}
					if(subObj2){
						Invoke ("AddFire", 1.0f);
					}
					attackFlg = true;
				}
				//真っ直ぐに移動
				rigidbody.velocity = moveVec * moveSpeed;
			}
			break;
				//歩いて攻撃
		case 2:
			//移動処理
			moveAddTime = moveAddTime + Time.deltaTime;
			//移動時間に入ると手に持った武器を表示させる
			if(moveAddTime > moveTime){
				//子オブジェクトを表示
				subObj.SetActive(true);
				//アニメーションの再生、歩きモーションから銃モーションに切り替える
				GetComponent<Animation>().Play ("ah_gunplay");
				//攻撃処理
				attackAddTime = attackAddTime + Time.deltaTime;
				// Type 2 needs both subObj and subObj2 set. The shot comes about moveTime plus
				// attackTime after start, because attackAddTime only runs in the gun phase.
				if(attackAddTime > attackTime && !attackFlg ){
					subObj2.SendMessage ("Fire");
					attackFlg = true;
				}
				//戦車のほうへ顔を向ける SLerp滑らかに補間
				if(attackFlg){
					if(player){
						Vector3 lookVec = new Vector3(player.transform.position.x - transform.position.x,
						                              0.0f,
						                              player.transform.position.z - transform.position.z);
						transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(lookVec), 0.1f);
					}
				}
			}
			//まっすぐに歩いて移動
			else{
				//一定時間停止の処理
				waitAddTime = waitAddTime + Time.deltaTime;
				// Both timers run from start, so with waitTime 1 and moveTime 3 the enemy idles 1
				// s, walks 2 s, then draws its gun.
				if(waitAddTime > waitTime){
					//歩くモーションを適応
					GetComponent<Animation>().Play ("ah_walking");
					//まっすぐに歩いて移動
					rigidbody.velocity = transform.forward * moveSpeed;
				}else{
					GetComponent<Animation>().Play ("ah_idle");
				}
			}
			break;
				//留まって射撃
		case 3:
			//射撃位置のX軸だけ、プレイヤーの座標からランダムにずらすように座標値を設定
			if(targetPos.z==0.0f){
				// Integer range gives an x offset from -50 to 49, rolled until targetPos is first
				// set.
				rand = Random.Range(-50,50);
			}
			if(player){
				// Recomputed every frame, so the target keeps 200 units ahead of the player.
				targetPos= new Vector3(rand , targetPosY, player.transform.position.z + 200.0f);
			}
			//目的位置まで移動する直線移動するように修正
			if(transform.position.z < targetPos.z && !stanbyFlg){
				//プレイヤーを向いた状態で移動
				transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(targetPos - transform.position), 0.1f);
				// Approaches at five times speed while short of the target z.
				rigidbody.velocity = transform.forward * moveSpeed * 5.0f;
			}//一定の距離に来たら射撃開始
			else{
				//以降は背後攻撃オブジェクトではなくなる
				if(!stanbyFlg){
					stanbyFlg = true;					
					// Needs an EnemyHit on the same object; after this, falling behind the player
					// removes the enemy.
					GetComponent<EnemyHit>().backAttackFlg = false;
				}
				//戦車のほうへ顔を向ける SLerp滑らかに補間
				if(player){
					// Turns to the player only while more than 50 units ahead.
					if(transform.position.z > player.transform.position.z + 50.0f){
						Vector3 lookVec = new Vector3(player.transform.position.x - transform.position.x,
						                              player.transform.position.y - transform.position.y,
						                              player.transform.position.z - transform.position.z);
						transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(lookVec), 0.1f);
					}
				}
				//移動間隔計測
				moveAddTime = moveAddTime + Time.deltaTime;
				//移動時間経過後、攻撃処理
				if(moveAddTime > moveTime && !attackFlg ){
					if(subObj){
						subObj.SendMessage ("Fire");
					}
					if(enemyNum==2){
						soundController.SendMessage("SoundPlay",enemyTankMissileAudio);
					}
					else{
						soundController.SendMessage("SoundPlay",enemyMissileAudio);
					}
					if(subObj2){
						Invoke ("AddFire", 1.0f);
					}
					attackFlg = true;
				}
				//まっすぐに歩いて移動
				rigidbody.velocity = transform.forward * moveSpeed;
				

				
			}
			break;
				//浮いて射撃
		case 4:
			//待ち時間なしで直線移動
			//移動間隔計測
			moveAddTime = moveAddTime + Time.deltaTime;
			//移動時間経過後、攻撃処理
			if(moveAddTime > moveTime && !attackFlg ){
				// Type 4 stays idle under gravity until moveTime, then turns gravity off.
				if(rigidbody.useGravity){
					rigidbody.useGravity = false;
				}
				if(player){
					// Rises along moveVec while below the player's height.
					if(transform.position.y < player.transform.position.y){
						rigidbody.velocity = moveVec * moveSpeed;
					}
					// The small negative y tilts the nose slightly downward.
					Vector3 lookVec = new Vector3(player.transform.position.x - transform.position.x,
					                              -0.1f,
					                              player.transform.position.z - transform.position.z);
					transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(lookVec), 0.05f);
					//攻撃処理
					attackAddTime = attackAddTime + Time.deltaTime;
					// After this shot attackFlg skips the whole block, so velocity stays zero and
					// gravity stays off.
					if(attackAddTime > attackTime){
						if(subObj){
							subObj.SendMessage ("Fire");
							soundController.SendMessage("SoundPlay",enemyMissileAudio);
						}
						if(subObj2){
							Invoke ("AddFire", 1.0f);
						}
						
						attackFlg = true;
						//一旦止める
						rigidbody.velocity = Vector3.zero;
					}
				}
			}
			break;
		//留まって射撃
		case 5:		
			//攻撃処理
			attackAddTime = attackAddTime + Time.deltaTime;
			//戦車のほうへ顔を向ける SLerp滑らかに補間
			if(player){
				Vector3 lookVec = new Vector3(player.transform.position.x - transform.position.x,
				                              0.0f,
				                              player.transform.position.z - transform.position.z);
				transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(lookVec), 0.1f);
			}
			// Type 5 stands still and fires subObj2 once with no sound.
			if(attackAddTime > attackTime && !attackFlg ){
				subObj2.SendMessage ("Fire");
				attackFlg = true;
			}
			break;
				//真っ直ぐ歩いて
		case 6:
			//一定時間停止の処理
			waitAddTime = waitAddTime + Time.deltaTime;
			if(waitAddTime > waitTime){
				//真っ直ぐ移動処理
				//移動間隔計測
				moveAddTime = moveAddTime + Time.deltaTime;
				//移動時間経過後、方向転換
				if(moveAddTime > moveTime){
					//右方向へ顔を向ける SLerp滑らかに補間
					Vector3 lookVec = new Vector3(moveVec.x,
					                              0.0f,
					                              moveVec.z);
					transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(lookVec), 0.1f);
				}
				//真っ直ぐに移動
				rigidbody.velocity = transform.forward * moveSpeed;
			}
			break;
				//横歩き、射撃
		case 7:
			//移動処理
			moveAddTime = moveAddTime + Time.deltaTime;
			//移動時間に入ると武器を表示させる
			if(moveAddTime > moveTime){
				//アニメーションの再生、歩きモーションから銃モーションに切り替える
				GetComponent<Animation>().Play ("ah_gunplay");
				//戦車のほうへ顔を向ける SLerp滑らかに補間
				if(player){
					Vector3 lookVec = new Vector3(player.transform.position.x - transform.position.x,
					                              0.0f,
					                              player.transform.position.z - transform.position.z);

					transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(lookVec), 0.1f);
				}
			}
			//まっすぐに歩いて移動
			else{
				//一定時間停止の処理
				waitAddTime = waitAddTime + Time.deltaTime;
				if(waitAddTime > waitTime){
					//歩くモーションを適応
					GetComponent<Animation>().Play ("ah_walking");
					//まっすぐに歩いて移動
					rigidbody.velocity = transform.forward * moveSpeed;
				}else{
					GetComponent<Animation>().Play ("ah_idle");
				}
			}
			break;
		}
	}

	/// <summary>
	/// Runs by Invoke one second after a first shot, firing subObj2 and playing the matching
	/// missile sound.
	/// </summary>
	void AddFire(){
		subObj2.SendMessage ("Fire");
		if(enemyNum==2){
			soundController.SendMessage("SoundPlay",enemyTankMissileAudio);
		}
		else{
			soundController.SendMessage("SoundPlay",enemyMissileAudio);

		}	
	}
}
