/*
 * After game over, moves the camera each frame toward a spot at most 15 units above Train1, the
 * child of the TrainRoot-tagged object, and within 5 units of it in X and Z. While something on
 * layer 15 is within 10 units straight ahead, the camera rises and does not approach. Once all
 * three axes have reached range, it stops following the train's position and only sways along X.
 * It keeps turning smoothly toward the train throughout.
 */
using UnityEngine;

/// <summary>
/// ゲームオーバーカメラ
/// </summary>
public class GameOverCam : MonoBehaviour {
	//オブジェクトが正面にあるとき
	bool _objectBool;
	//ターゲット
	GameObject _target;
	//動作数
	int _fixCnt;
	//移動量
	float _baseMove;
	//移動量固定
	float _fixdMove;
	//停止
	bool _stop;
	//スイッチ
	int SW;
	//軸
	float Xpos;
	//ゆれ基本位置
	float _basePos;
	//ゆれ調整位置
	float _rangePos;
	//X軸固定
	bool _fixX;
	//Y軸固定
	bool _fixY;
	//Z軸固定
	bool _fixZ;
	int layerMask;

	RaycastHit hit;
//------------------------------------------------------------
	//開始処理
	void Start() {

		// Only layer 15 is in the mask, so the forward ray ignores colliders on every other layer.
		layerMask = 1 << 15;

		// The three axis flags latch: once an axis has been in range it stays true, and only all
		// three together end the approach.
		_fixX = _fixY = _fixZ = false;

		_rangePos = 0.0F;
		_basePos = 0.0F;
		// SW 1 ramps the sway up toward _rangePos and SW 2 ramps it down.
		SW = 1;
		
		_fixCnt = 0;	
		_objectBool = false;
		_stop = false;
	
		//カメラ移動量と差があるので抽出し、合わせる
		_baseMove = 0.1F;
		// This smaller step replaces _baseMove on arrival, but the approach branch stops running
		// at the same moment because _stop is set too.
		_fixdMove = 0.02F;

		//ターゲットを指定
		_target = GameObject.FindWithTag ("TrainRoot").transform.FindChild("Train1").gameObject;
	}
	
//------------------------------------------------------------
	//更新処理
	void LateUpdate () {
		// Running in LateUpdate places the camera after the train has moved for this frame.
		ChagePosition(_target);
	}

//------------------------------------------------------------
/// <summary>
/// カメラ位置の変更
/// </summary>
	void ChagePosition (GameObject obj) {

		//カメラ移動用
		float posX = 0.0F;
		float posY = 0.0F;
		float posZ = 0.0F;

		//Rayを作成（何にも当たらなければ上昇中止）
		_objectBool = false;
		if (Physics.Raycast ( transform.position, transform.forward, out hit, 1500.0F, layerMask )) {
		
			//オブジェクトまでの距離が１０以下
			if(hit.distance <= 10.0F){
				//オブジェクトが前方にある場合カメラを上昇させる
				_objectBool = true;
				// 0.2 × 100 × deltaTime is about 0.33 units per frame at 60 fps.
				posY = 0.2F * (100.0F * Time.deltaTime);
	
			} else {
				//オブジェクトが前方にない場合カメラを上昇中止
				_objectBool = false;
	
			}
		}
	
		//オブジェクト前方でなくかつ停止処理中でない
		if (!_objectBool && !_stop ) {
			
			//位置差分のSystenと同じ値出ないと遅れるので、係数合わせ

			//Y軸
			if (transform.position.y > obj.transform.position.y + 15.0F) {
				// Each approach step is _baseMove × 100 × deltaTime, for example 0.1 × 100 × 1/60
				// ≈ 0.167 units per frame, until the camera is no more than 15 above the train.
				posY = -(_baseMove * (100.0F * Time.deltaTime));
			}else{
				_fixY = true;
			}
			
			//X軸
			if (transform.position.x > obj.transform.position.x + 5.0F) {
				// For example, a camera at x = 20 with the train at x = 0 moves left until x ≤ 5,
				// and then X is marked fixed.
				posX = -(_baseMove * (100.0F * Time.deltaTime));
			} else if (transform.position.x < obj.transform.position.x + -5.0F){
				posX = (_baseMove * (100.0F * Time.deltaTime));
			}else{
				_fixX = true;
			}
				
			//Z軸
			if (transform.position.z > obj.transform.position.z + 5.0F) {
				posZ = -(_baseMove * (100.0F * Time.deltaTime));
			} else if (transform.position.z < obj.transform.position.z + -5.0F){
				posZ = (_baseMove * (100.0F * Time.deltaTime));
			}else{
				_fixZ = true;
			}

			//全ての座標が固定データと同じならば停止
			if (_fixX == true && _fixY == true && _fixZ == true) {
				
				//目安に到着したので移動量を微調整に変更する
				_baseMove = _fixdMove;
				// From here on the approach branch is skipped for good, so the camera only turns
				// toward the train.
				_stop = true;
			}
		}
			
		// While stopped, any posY from the ray check is dropped, so obstacles no longer raise the
		// camera.
		if(_stop){

			//基本位置が0のままならば初期値を入れる
			if(_rangePos == 0.0F){
				// _rangePos is 0 only on the first stopped frame. After that it alternates between
				// -0.07 and 0.07.
				_rangePos = 0.05F;
			}

			//写真っぽく見せる為ゆらす
			if(SW == 1){
				// Xpos is added to x every frame rather than replacing it. It acts as a per-frame
				// shift that changes by 0.02 per second and reverses at the limits, so the camera
				// drifts back and forth.
				Xpos += 0.02F * Time.deltaTime;
				if(Xpos > _rangePos ){
					_rangePos = -0.07F;
					SW = 2;
				}
			}else if(SW == 2){
				Xpos -= 0.02F * Time.deltaTime;
				if(Xpos < _rangePos ){
					_rangePos= 0.07F;
					SW = 1;
				}
			}

			transform.position = new Vector3(transform.position.x + Xpos , transform.position.y , transform.position.z); 
		
		}else{

			//変更する情報を最後に処理
			transform.position = new Vector3(transform.position.x + posX , transform.position.y + posY , transform.position.z + posZ); 
	
		}	

		//目的物のほうを向く
		transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(obj.transform.position - transform.position), Time.deltaTime * 3.0F);
	}
}
