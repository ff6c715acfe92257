/*
 * A marker trigger at a junction, with Id 1 at entry and Id 2 further along. It records which
 * point each train entered from and sets the point. Only the player's front, car 1's rear and
 * computer fronts pass the filter. At Id 1 it stores each train's entry point in Config, and a
 * computer front sets the point when the player is absent. For the player, NowRevId goes from 0 to
 * 1 at Id 1. At Id 2 with NowRevId 1, it sets the point or toggles SelectEnable, and leaving Id 2
 * resets NowRevId to 0.
 */
using UnityEngine;

public class RevPoint : MonoBehaviour {


	private GameController _gameCont;
	private PointChange _pointChange;

	public int PointId;
	public int Id;
	private int frontRear;
	void Start () {
		frontRear = 0;
		_gameCont = GameObject.FindWithTag("GameController").GetComponent<GameController> ();
		_pointChange = transform.parent.GetComponent<PointChange> ();
	}
	void OnTriggerEnter(Collider other){
		if (!other.GetComponent<PassCheckStatus> ()) {
			return;
		}

		// The nested checks let through Player, Rear only from car 1, and ComFront.
		if(other.GetComponent<PassCheckStatus> ().PassCheckType != Config.PassCheckType.Player){
			if(other.GetComponent<PassCheckStatus> ().PassCheckType != Config.PassCheckType.Rear ||
			   other.transform.parent.GetComponent<TrainStatus>().TrainId != 1){
				if(other.GetComponent<PassCheckStatus> ().PassCheckType != Config.PassCheckType.ComFront)
					return;
			}
		}

		//転換時対策
		if (other.GetComponent<PassCheckStatus> ().PassCheckType == Config.PassCheckType.Player || other.GetComponent<PassCheckStatus> ().PassCheckType == Config.PassCheckType.Rear) {
			// The player's front and lead rear both trip this trigger, so frontRear alternates and
			// every second hit returns early. The front sets it to 1, and the rear sets it back to
			// 0 and stops.
			if (frontRear == 0) {
				frontRear = 1;
			} else {
				frontRear = 0;
				return;
			}
		}


		if (Id == 1) {
			if (other.GetComponent<PassCheckStatus> ().PassCheckType == Config.PassCheckType.Player) {
				if (PointId == 0) {
					_gameCont.MesStatus [4] = false;
					_gameCont.ResetMessage ();
				}
				Config.playerEnterPointId [_pointChange.SelectPointId] = PointId;
			} else {
				if (other.transform.root.name == "ComTrain1") {
					if (PointId == 0) {
						// PointId 0 marks no fixed point, so the computer train's current route is
						// stored instead.
						Config.com1EnterPointId [_pointChange.SelectPointId] = other.transform.root.GetComponent<TrainMain> ().GetNowRoute ();
					} else {
						Config.com1EnterPointId [_pointChange.SelectPointId] = PointId;
					}
				} else if (other.transform.root.name == "ComTrain2") {
					if (PointId == 0) {
						Config.com2EnterPointId [_pointChange.SelectPointId] = other.transform.root.GetComponent<TrainMain> ().GetNowRoute ();
					} else {
						Config.com2EnterPointId [_pointChange.SelectPointId] = PointId;
					}
				}
			}
		}

		if (other.GetComponent<PassCheckStatus> ().PassCheckType == Config.PassCheckType.Player) {
			if (Id == 1) {
				if (_pointChange.NowRevId == 0) {
					_pointChange.NowRevId = 1;
				}
			} else if (Id == 2) {
				if (_pointChange.NowRevId == 1) {

					if (PointId >= 1) {
						if (other.GetComponent<PassCheckStatus> ().PassCheckType == Config.PassCheckType.ComFront) {
							if (Config.playerEnterCnt [_pointChange.SelectPointId] == 0) {
								_pointChange.ChangePoint (PointId);
							}
						} else {
							if (Config.comEnterCnt [_pointChange.SelectPointId] == 0) {
								_pointChange.ChangePoint (PointId);
							}
						}
						// Once the point is decided here, selection is disabled.
						_pointChange.SelectEnable = false;
					} else {
						if (other.GetComponent<PassCheckStatus> ().PassCheckType == Config.PassCheckType.Player) {
							if (Config.comEnterCnt [_pointChange.SelectPointId] == 0) {
								// With PointId 0, the player may select again only while no
								// computer train is counted inside.
								_pointChange.SelectEnable = true;
								return;
							} else {
								_pointChange.SelectEnable = false;
							}
						}
					}

				}
			}
		}else if(other.GetComponent<PassCheckStatus> ().PassCheckType == Config.PassCheckType.ComFront) {
			if(Id == 1){
				// A computer front leaves the point alone while any computer train is already
				// counted inside.
				if(Config.comEnterCnt[_pointChange.SelectPointId] >= 1){
					return;
				}
				if (Config.playerEnterCnt [_pointChange.SelectPointId] == 0) {
					if(PointId == 0){
						_pointChange.ChangePoint (other.transform.root.GetComponent<TrainMain> ().GetNowRoute ());
					}else{
						_pointChange.ChangePoint (PointId);
					}
					_pointChange.SelectEnable = false;
				}
			}			
		}
	}


	void OnTriggerExit(Collider other){
		if (!other.GetComponent<PassCheckStatus> ()) {
			return;
		}

		if(other.GetComponent<PassCheckStatus> ().PassCheckType != Config.PassCheckType.Player){
			if(other.GetComponent<PassCheckStatus> ().PassCheckType != Config.PassCheckType.Rear ||
			   other.transform.parent.GetComponent<TrainStatus>().TrainId != 1)
				return;
		}

		// Leaving marker 2 ends the player's pass through the junction.
		if (Id == 2) {
			_pointChange.NowRevId = 0;
		}

	}
}
