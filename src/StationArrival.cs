/*
 * Trigger on a station's approach that decides, on each visit, whether the train must stop. On a
 * Front collider it reads the current visit's stop flag from the parent StationStatus. A stop sets
 * the Stop signal, activates StationCheck, sets a canvas texture and a timed message. A pass sets
 * Forward, deactivates the check and shows texture 1. Either way, the visit counter then advances.
 */
using UnityEngine;

public class StationArrival : MonoBehaviour {
	private GameController _gameCont;

	private StationStatus _stationStatus;

	// Use this for initialization
	void Start () {
		_gameCont = GameObject.FindWithTag("GameController").GetComponent<GameController>();
		_stationStatus = transform.parent.GetComponent<StationStatus>();
	}

	void SetupStationStop(){
		_stationStatus.ChangeSignal((int)Config.SignalName.Stop);
		_stationStatus.StationCheck.GetComponent<StationCheck>().ChangeActive(true);

		// Start and end stations use texture 2 and drop the Stopper. Other stations use their own
		// TextureNo and play announcement 0, except gimmick stations.
		if(_stationStatus.StartStation || _stationStatus.EndStation){
		GameObject.FindWithTag("Canvas").GetComponent<ChangeTexture>().Change(0, 2);
			_stationStatus.Stopper.SetActive(false);
		}else{
			GameObject.FindWithTag("Canvas").GetComponent<ChangeTexture>().Change(0, _stationStatus.TextureNo);

			if(!_stationStatus.StationGimmick){
				_gameCont.PlayAnnounceVoice(0);
			}
		}

		StartCoroutine(_gameCont.ShowMessageLimitTime(5, 5f));
	}

	void SetupStationPass(){
		_stationStatus.ChangeSignal((int)Config.SignalName.Forward);
		_stationStatus.StationCheck.GetComponent<StationCheck>().ChangeActive(false);
		GameObject.FindWithTag("Canvas").GetComponent<ChangeTexture>().Change(0, 1);
	}

	void OnTriggerEnter(Collider other){
		if(!other.GetComponent<PassCheckStatus>()){
			return;
		}

		if(other.GetComponent<PassCheckStatus>().PassCheckType != Config.PassCheckType.Front){
			return;
		}

		//ホーム有の内容を取得
		if(_stationStatus.GetStopStat()){
			// The bonus scores are handed to GameController only when this visit is a stop.
			_gameCont.StationBonusScore = _stationStatus.BonusScore;
			SetupStationStop();
		}else{
			SetupStationPass();
		}

		//配列をすすめる
		_stationStatus.AddStopCnt();
	}
}
