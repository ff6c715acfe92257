/*
 * Guides the player through a station stop, driven by trigger callbacks for the front pass-check
 * collider. InitSet caches TrainMain, GameController, the station's signal and its flags. While
 * the train stays inside at speed 1 or below, _time grows and _process moves through the stages:
 * texture and message at 1 s, a sound at 4 s, another at 6 s, then the departure-horn check and
 * signal hand-off at 7 s. End stations show the result at 4 s instead, and start stations finish
 * at 6 s. Entering restarts the stages; leaving clears Config.stationStop and shows a message.
 */
using UnityEngine;
using System.Collections;

public class StationCheck : MonoBehaviour {

	//Active Default -> false
	public bool Active;

	//Check Clear Default -> false
	private bool _clear;

	//Clear Delete Default Default -> false
	public bool StartStation;

	//電車コントロール
	private TrainMain _trainMain;

	//ゲームコントロール用
	private GameController _gameCont;

	private float _time;
	private int _process;

	GameObject _signal;

	private bool _startStation;
	private bool _endStation;
	private bool _endJudge;
	private bool _stationGimmick;
	StationGimmick gimmick;

	private bool _trainStart;	//1回だけ実行させる

	private int _springVal;

	private bool _initSet;

	// Use this for initialization
	void Start () {
		_initSet = false;
		StartCoroutine(InitSet());
	}

	IEnumerator InitSet(){
		// The lookups below run one second after Start; until then _initSet keeps every trigger
		// callback inert.
		yield return new WaitForSeconds(1f);

		_springVal = 0;
		_process = 0;
		_clear = false;
		_time = 0f;

		//TrainMain取得
		_trainMain = GameObject.FindWithTag("TrainRoot").GetComponent<TrainMain>();

		//GameController取得
		_gameCont = GameObject.FindWithTag("GameController").GetComponent<GameController>();

		//Signalの初期化
		_signal = transform.parent.GetComponent<StationStatus>().Signal;
		_startStation = transform.parent.GetComponent<StationStatus>().StartStation;
		_endStation = transform.parent.GetComponent<StationStatus>().EndStation;
		_stationGimmick = transform.parent.GetComponent<StationStatus>().StationGimmick;
		_trainStart = false;

		// The StationGimmick component is three levels above this object.
		if(_stationGimmick) gimmick = transform.parent.parent.parent.GetComponent<StationGimmick>();

		// End stations judge as ending from the start; start stations gain _endJudge at 6 s on
		// their first run.
		if(_endStation){
			_endJudge = true;
		}

		_initSet = true;
	}

	void OnTriggerStay(Collider other){
		if(!_initSet) return;

		//PassCheckCollider以外は処理しない
		if(!other.GetComponent<PassCheckStatus>())
			return;

		//PassCheckCollider以外は処理しない
		if(other.GetComponent<PassCheckStatus>().PassCheckType != Config.PassCheckType.Front)
			return;

		
		//ガイドを発信する必要がない駅（配置駅など）だったら処理しない
		if (!Active)
			return;
		
		//クリア済だったら終了
		if(_clear){
			return;
		}
		
		//先頭車両
		if(_trainMain.Speed > 1f){
			_time = 0f;
			_process = 0;
			if(_gameCont.MesStatus[0]){
				_gameCont.MesStatus[0] = false;
				_gameCont.ResetMessage();
			}

			return;
		}

		_time += Time.deltaTime;
		
		// Message 0 is withheld only on a start station's first run, that is, a start station
		// whose _endJudge is still false.
		if(_time >= 1f && _process == 0){
			if(_stationGimmick)	GameObject.FindWithTag("Canvas").GetComponent<ChangeTexture>().Change(1, 27);
				else GameObject.FindWithTag("Canvas").GetComponent<ChangeTexture>().Change(1, 26);
			if(!_startStation || _endJudge){
				_gameCont.MesStatus[0] = true;
				 _gameCont.ResetMessage();
			}

			// The computer train is released and the point switched only once, guarded by
			// _trainStart. Setting _time back to 1 keeps _process at 0, so stage 0 repeats every
			// frame until ChangeStationGimmick clears _stationGimmick.
			if(_stationGimmick){
				if(!_trainStart){
					_trainStart = true;

					//ターゲティング開始
					gimmick.ComTrain.GetComponent<TrainMain>().AddAutoBrakeCnt(false);
					gimmick.ChangePoint();
				}

				_time = 1;
				return;
			}

			_process = 1;
		}else if(_time >= 4f && _process == 1){
			//最後消す
			if(_endJudge){
				StartCoroutine(_gameCont.AcitonResult());
				_clear = true;
				return;
			}

			_gameCont.PlayBodySound(1, false);
			_process = 2;
		}else if(_time >= 6f && _process == 2){
			_gameCont.PlayBodySound(2, false);
			_process = 3;
			//最初のみ終了
			if(_startStation && !_endJudge){
				StartCoroutine(_gameCont.StartAction());
				_signal.GetComponent<SignalStatus>().ChangeSignal((int)Config.SignalName.Forward);
				_process = 4;
				_clear = true;
				_endJudge = true;
				Active = false;
			}
		}else if(_time >= 7f && _process == 3){
			_process = 4;
			_clear = true;
			_gameCont.MesStatus[0] = false;

			//車掌の出発ホーンをチェック
			StartCoroutine(_gameCont.CheckDepartureHorn());
			
			//ホーム有の次の駅でのシグナルを点灯
			 _gameCont.SignalCheck = _signal;
			_gameCont.ChangeColorId = (int)Config.SignalName.Forward;
		}
		
		//ホームの端でブレーキをかけないようにする
		if(!Config.stationStop){
			ActStationStop(true);
		}
	}
	
	void OnTriggerEnter(Collider other){
		if(!_initSet) return;

		//ユーザーコントロール車以外は処理しない
		if(!other.GetComponent<PassCheckStatus>())
			return;

		if(other.GetComponent<PassCheckStatus>().PassCheckType != Config.PassCheckType.Front)
			return;
		
		//ガイドを発信する必要がない駅だったら処理しない
		if (!Active)
			return;
		
		//クリア済だったら終了
		if(_clear){
			return;
		}
		
		// A fresh entry restarts the stages and cancels message 2, which OnTriggerExit shows.
		_time = 0;
		_process = 0;
		ActStationStop(false);
		//メッセージの表示を強制終了
		_gameCont.MesStatus[2] = false;
		_gameCont.ResetMessage();
	}

	void OnTriggerExit(Collider other){
		if(!_initSet) return;

		//PassCheckCollider以外は処理しない
		if(!other.GetComponent<PassCheckStatus>()){
			return;
		}

		if(other.GetComponent<PassCheckStatus>().PassCheckType != Config.PassCheckType.Front)
			return;

		// This runs before the Active and _clear checks, so the flag is reset on every exit.
		ActStationStop(false);

		//ガイドを発信する必要がない駅だったら処理しない
		if (!Active)
			return;
		
		//クリア済だったら終了
		if(_clear){
			return;
		}

		// Leaving before the sequence is cleared shows message 2 for 5 seconds.
		StartCoroutine(_gameCont.ShowMessageLimitTime(2, 5f));

	}

	/// <summary>
	/// Reactivating also clears _clear, so the sequence can run again at this station.
	/// </summary>
	public void ChangeActive(bool stat){
		Active = stat;

		if(stat){
			_clear = false;
		}
	}

	/// <summary>
	/// With the flag off, the gimmick branch in OnTriggerStay stops pinning the timer and the
	/// normal stages run.
	/// </summary>
	public void ChangeStationGimmick(){
		_stationGimmick = false;
	}

	void ActStationStop(bool status){
		Config.stationStop = status;
	}

	public void SetEndJudge(){
		_endJudge = true;
	}
}
