/*
 * A trigger zone at a junction that reacts to passing train colliders according to ColMode,
 * driving the parent PointChange and the GameController messages. Mode 1 selects the route: the
 * player's pass shows the point-change panel and counts a pass, while computer fronts are either
 * braked behind a counted pass or set the point to their own route. Modes 2 and 4 clear the
 * single-track state. Mode 3 is the end point, where the train's last car sets or releases the
 * junction. Mode 0 only sets route 2. nowCol records which zone the player crossed last.
 */
using UnityEngine;

public class ColSelectPoint : MonoBehaviour {

	public int ColMode;
	public int PointId;
	private GameController _gameCont;
	private PointChange _pointChange;
	private int _randNum;

	// Use this for initialization
	void Start () {
		_gameCont = GameObject.FindWithTag("GameController").GetComponent<GameController> ();
		_pointChange = transform.parent.GetComponent<PointChange> ();
	}

	void OnTriggerEnter(Collider other){
		// When selection is disabled, any collider resets the zone marker and the pass counts
		// before any other check runs.
		if(!_pointChange.SelectEnable){
			_pointChange.nowCol = 3;
			_pointChange.ResetPassCnt ();
			return;
		}
		if(!other.GetComponent<PassCheckStatus>()){
			return;
		}
		if(ColMode == 1){
			//路線選択
			if (other.GetComponent<PassCheckStatus> ().PassCheckType == Config.PassCheckType.Rear
			    || other.GetComponent<PassCheckStatus> ().PassCheckType == Config.PassCheckType.ComRear
				|| other.GetComponent<PassCheckStatus> ().PassCheckType == Config.PassCheckType.Hit)
				return;
			if (other.GetComponent<PassCheckStatus> ().PassCheckType == Config.PassCheckType.Player) {
				_gameCont.SetSelectPoint(transform.parent.gameObject);
				// A repeat player hit while nowCol is 1 undoes the pass: nowCol returns to 3, the
				// player count drops, and message slot 4 is cleared.
				if (_pointChange.nowCol == 1) {
					_pointChange.nowCol = 3;
					_pointChange.AddPassCnt (1, false);
					_gameCont.MesStatus [4] = false;
					_gameCont.ResetMessage ();
					return;
				} else {
					_pointChange.nowCol = 1;
				}
			}

			// Once any pass is counted, a computer front is braked and stored so the end-point
			// zone can later release it through StartTrain.
			if (_pointChange.GetPassCnt (1) >= 1
				|| _pointChange.GetPassCnt (2) >= 1) {
				if (other.GetComponent<PassCheckStatus> ().PassCheckType == Config.PassCheckType.Player) {
					_pointChange.AddPassCnt (1, true);
				} else if (other.GetComponent<PassCheckStatus> ().PassCheckType == Config.PassCheckType.ComFront) {
					other.transform.parent.parent.GetComponent<TrainMain> ().AddAutoBrakeCnt (true);
					_pointChange.AddPassCnt (2, true);
					_pointChange.SetComTrain (other.transform.parent.parent.gameObject);
				}
			} else {
				if (other.GetComponent<PassCheckStatus> ().PassCheckType == Config.PassCheckType.Player) {
					ShowPanel ();
					_pointChange.AddPassCnt (1, true);
				} else if (other.GetComponent<PassCheckStatus> ().PassCheckType == Config.PassCheckType.ComFront) {
					// A computer train sets the point to its route only while no computer train is
					// counted inside this junction's range.
					if(Config.comEnterCnt[_pointChange.SelectPointId] == 0){
						_pointChange.ChangePoint(other.transform.parent.parent.GetComponent<TrainMain>().GetNowRoute());
						_pointChange.AddPassCnt(2, true);
					}
				}
			}
		}else if(ColMode == 2){
			//単線解除
			if (other.GetComponent<PassCheckStatus> ().PassCheckType == Config.PassCheckType.Rear
			    || other.GetComponent<PassCheckStatus> ().PassCheckType == Config.PassCheckType.ComRear
			    || other.GetComponent<PassCheckStatus> ().PassCheckType == Config.PassCheckType.Hit)
				return;
			if (other.GetComponent<PassCheckStatus> ().PassCheckType == Config.PassCheckType.Player) {
				// A second player hit while nowCol is 2 moves it to 1 and shows the panel again.
				if (_pointChange.nowCol == 2) {
					_pointChange.nowCol = 1;
					ShowPanel ();
					return;
				} else {
					_pointChange.nowCol = 2;
				}
			}
			_gameCont.MesStatus [4] = false;
			_gameCont.ResetMessage ();
		}else if(ColMode == 3){
			//終点
			if (other.GetComponent<PassCheckStatus> ().PassCheckType == Config.PassCheckType.Player
			    || other.GetComponent<PassCheckStatus> ().PassCheckType == Config.PassCheckType.ComFront
			    || other.GetComponent<PassCheckStatus> ().PassCheckType == Config.PassCheckType.Hit)
				return;
			// Only the last car, whose TrainId equals EndTrainId, is handled, so rear hits from
			// middle cars are ignored.
			if (other.transform.parent.parent.GetComponent<TrainMain>().EndTrainId != other.transform.parent.GetComponent<TrainStatus>().TrainId)
				return;
			if (other.GetComponent<PassCheckStatus> ().PassCheckType == Config.PassCheckType.Rear) {
				// When the player's rear arrives with nowCol at 3, the point is set to PointId and
				// the pass is counted instead of removed.
				if (_pointChange.nowCol == 3) {
					_pointChange.ChangePoint (PointId);
					_pointChange.nowCol = 2;
					_pointChange.AddPassCnt (1, true);
					return;
				} else {
					_pointChange.nowCol = 3;
				}
			}

			if (other.GetComponent<PassCheckStatus> ().PassCheckType == Config.PassCheckType.Rear) {
				_pointChange.AddPassCnt (1, false);
			} else if (other.GetComponent<PassCheckStatus> ().PassCheckType == Config.PassCheckType.ComRear) {
				_pointChange.AddPassCnt (2, false);
			}

			// The player's count takes precedence and shows the panel only when nowCol is 1.
			// Otherwise a remaining computer count sets the point to that train's route and lifts
			// its brake.
			if (_pointChange.GetPassCnt (1) >= 1) {
				if (_pointChange.nowCol == 1) {
					ShowPanel ();
				}
			} else if (_pointChange.GetPassCnt (2) >= 1) {
				_pointChange.ChangeComPoint ();
				_pointChange.StartTrain ();
			}

		}else if(ColMode == 4){
			//単線解除(プレイヤー車用)
			if (other.GetComponent<PassCheckStatus> ().PassCheckType != Config.PassCheckType.Player)
				return;
			_pointChange.nowCol = 2;
			_gameCont.MesStatus [4] = false;
			_gameCont.ResetMessage ();
		}else if(ColMode == 0){
			_pointChange.ChangePoint (2);
		}
	}


	void ShowPanel(){
		//ポイント変更告知
		_randNum = Random.Range (1, 3);
		_gameCont.PointChange (_randNum);
		_gameCont.MesStatus [4] = true;
		_gameCont.ResetMessage ();
	}
}
