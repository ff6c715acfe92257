/*
 * Tracks how many train colliders occupy a junction area, using shared Config counters indexed by
 * SelectPointId, with the player and computers counted separately. On entry, a computer front that
 * arrives while the player is inside is braked, and a player who arrives while a computer is
 * inside is flagged. Any occupancy turns the signals to Stop. On exit the counters drop, and once
 * the other side has cleared, the waiting train's recorded entry point is applied and a braked
 * computer is released. When both counts reach zero, the signals return to Forward and the pass
 * counts reset.
 */
using UnityEngine;

public class EnterRange : MonoBehaviour {
	
	private PointChange _pointChange;
	private GameObject _stopTrain;
	private bool _stopPlayer;
	void Start () {
		_stopTrain = null;
		_stopPlayer = false;
		_pointChange = transform.parent.GetComponent<PointChange> ();
	}

	void OnTriggerEnter(Collider other){
		if(!other.GetComponent<PassCheckStatus>()){
			return;
		}
		if (other.GetComponent<PassCheckStatus> ().PassCheckType == Config.PassCheckType.Hit)
			return;
		// Player and Rear count for the player, and ComFront and ComRear count for computers. One
		// train can therefore add two to its counter.
		if (other.GetComponent<PassCheckStatus> ().PassCheckType == Config.PassCheckType.Player || other.GetComponent<PassCheckStatus> ().PassCheckType == Config.PassCheckType.Rear) {
			Config.playerEnterCnt [_pointChange.SelectPointId] += 1;
		} else {
			Config.comEnterCnt [_pointChange.SelectPointId] += 1;
		}



		if (other.GetComponent<PassCheckStatus> ().PassCheckType == Config.PassCheckType.ComFront) {
			if(Config.playerEnterCnt [_pointChange.SelectPointId] >= 1){
				// The root object is the train that carries TrainMain.
				_stopTrain = other.transform.root.gameObject;
				_stopTrain.GetComponent<TrainMain> ().AddAutoBrakeCnt (true); 
			}
		} else if (other.GetComponent<PassCheckStatus> ().PassCheckType == Config.PassCheckType.Player) {
			if(Config.comEnterCnt [_pointChange.SelectPointId] >= 1){
				_stopPlayer = true;
			}
		}

		if (Config.playerEnterCnt [_pointChange.SelectPointId] >= 1
		    || Config.comEnterCnt [_pointChange.SelectPointId] >= 1) {
			_pointChange.ChangeSignalSign ((int)Config.SignalName.Stop);
		}
	}

	void OnTriggerExit(Collider other){
		if(!other.GetComponent<PassCheckStatus>()){
			return;
		}
		if (other.GetComponent<PassCheckStatus> ().PassCheckType == Config.PassCheckType.Hit)
			return;
		if (other.GetComponent<PassCheckStatus> ().PassCheckType == Config.PassCheckType.Player || other.GetComponent<PassCheckStatus> ().PassCheckType == Config.PassCheckType.Rear) {
			Config.playerEnterCnt [_pointChange.SelectPointId] -= 1;
		} else {
			Config.comEnterCnt [_pointChange.SelectPointId] -= 1;
		}
			
		if (_stopTrain) {
			if (Config.playerEnterCnt [_pointChange.SelectPointId] == 0) {
				// The root name chooses which stored entry point is applied.
				if(_stopTrain.name == "ComTrain1"){
					_pointChange.ChangePoint (Config.com1EnterPointId[_pointChange.SelectPointId]);
				}else if(_stopTrain.name == "ComTrain2"){
					_pointChange.ChangePoint (Config.com2EnterPointId[_pointChange.SelectPointId]);
				}
				_stopTrain.GetComponent<TrainMain> ().AddAutoBrakeCnt (false); 
				_stopTrain = null;
			}
		} else if(_stopPlayer){
			if (Config.comEnterCnt [_pointChange.SelectPointId] == 0) {
				_pointChange.ChangePoint (Config.playerEnterPointId [_pointChange.SelectPointId]);
				_stopPlayer = false;
			}
		}
		if (Config.playerEnterCnt [_pointChange.SelectPointId] == 0
		    && Config.comEnterCnt [_pointChange.SelectPointId] == 0) {
			_pointChange.ChangeSignalSign ((int)Config.SignalName.Forward);
			_pointChange.ResetPassCnt ();
		}
	}
}
