/*
 * Runs one train from its root, over its cars Train1..Train5. The player's train (tagged TrainRoot)
 * drives from Config's accelerate, brake and back while the game mode is 3; a computer train runs
 * while nothing holds it (the auto-brake count) and waits at its start until it is released. Only
 * the coupled cars, up to EndTrainId, are driven, all at the speed of the first.
 */
using UnityEngine;

public class TrainMain : MonoBehaviour {

	//音 0:車体 1:車内放送 2:警笛
	public GameObject[] Sounds;

	//カメラ
	public GameObject Camera;
	public GameObject CameraGameOver;
	public GameObject CameraReady;
	public GameObject CameraTrace;

	//連結している最後の車両
	public int EndTrainId = 5;

	//通過したポイント
	public int passPointId;

	//ポイントで進む路線
	public int Route = 1;

	//最高速度(km/h)
	public float MaxSpeed = 80f;

	//加速・減速(km/h毎秒)と後退の最高速度(km/h)
	const float Accel = 10f;
	const float Decel = 20f;
	const float BackMax = 20f;

	//止める理由の数
	int _autoBrakeCnt;
	//動力
	bool _drive;
	//速度(後退はマイナス)
	float _speed;

	GameController _gameCont;

	void Start () {
		_drive = true;
		if (tag == "TrainRoot") {
			_gameCont = GameObject.FindWithTag("GameController").GetComponent<GameController>();
		} else {
			//編成車は開始まで待つ
			_autoBrakeCnt = 1;
		}
	}

	//表示用の速度
	public float Speed {
		get { return Mathf.Abs(_speed); }
	}

	void FixedUpdate () {
		if (!_drive || EndTrainId < 1 || !transform.FindChild("Train1")) return;

		//先頭車両の速度から
		Rigidbody front = transform.FindChild("Train1").GetComponent<Rigidbody>();
		_speed = Vector3.Dot(front.velocity, front.transform.forward) * 3.6f;

		if (tag == "TrainRoot") {
			Drive();
		} else if (_autoBrakeCnt > 0) {
			_speed = Mathf.MoveTowards(_speed, 0f, Decel * Time.deltaTime);
		} else {
			_speed = Mathf.MoveTowards(_speed, MaxSpeed, Accel * Time.deltaTime);
		}

		//連結している車両を動かす
		for (int i = 1; i <= EndTrainId; i++) {
			Transform car = transform.FindChild("Train" + i);
			if (car && !car.GetComponent<TrainStatus>().Crash) {
				car.GetComponent<Rigidbody>().velocity = car.forward * (_speed / 3.6f);
			}
		}
	}

	//プレイヤーの運転
	void Drive () {
		if (Config.gameMode != 3) {
			_speed = Mathf.MoveTowards(_speed, 0f, Decel * Time.deltaTime);
			return;
		}

		if (Config.brake) {
			_speed = Mathf.MoveTowards(_speed, 0f, Decel * Time.deltaTime);
		} else if (Config.accelate && _speed >= 0f && _speed < MaxSpeed) {
			_speed = Mathf.MoveTowards(_speed, MaxSpeed, Accel * Time.deltaTime);
		} else if (Config.back && _speed <= 0f) {
			_speed = Mathf.MoveTowards(_speed, -BackMax, Accel * Time.deltaTime);
		}

		//走行中は逆向きのボタンを無効にする
		if (_speed > 0.5f) {
			_gameCont.ActiveButton(2, false);
		} else if (_speed < -0.5f) {
			_gameCont.ActiveButton(1, false);
		}
	}

	public void AddAutoBrakeCnt (bool add) {
		_autoBrakeCnt += add ? 1 : -1;
	}

	public int GetNowRoute () {
		return Route;
	}

	//ゲームオーバーで連結を全部外す
	public void DestroyJointGameOver () {
		for (int i = 1; i <= 4; i++) {
			if (transform.FindChild("Joint" + i)) {
				Destroy(transform.FindChild("Joint" + i).gameObject);
			}
		}
		_drive = false;
	}
}
