/*
 * Trigger on one side of the parent FumikiriStatus that counts trains through it. A collider is
 * classed as a front (1) or as the car whose TrainId equals its train's EndTrainId (2), and others
 * are ignored. The first hit is kept in _passStat and the second decides whether a count is
 * removed. Example: a front enters side 1 with side 2 empty, so side 1's count becomes 1. Later
 * the last car reaches side 2, whose check sees side 1's count and removes it, and the barriers
 * rise.
 */
using UnityEngine;

public class FumikiriCheck : MonoBehaviour {
	public int ColId;		//0：左，1：右
	int _upDownMode;
	FumikiriStatus _fumikiriStatus;
	int _passStat;		   //0：輪切り後，1：前が最後尾，2：後ろが最後尾
	int _frontRear;		  //0：線路以外，1：先頭列車，2：最後尾列車

	void Start () {
		_frontRear = 0;
		_fumikiriStatus = transform.parent.GetComponent<FumikiriStatus>();
	}

	void OnTriggerEnter (Collider other) {
		if (!other.GetComponent<PassCheckStatus>()) {
			return;
		}
		//線路上の列車なら
		if (other.GetComponent<PassCheckStatus>().PassCheckType == Config.PassCheckType.Front ||
			other.GetComponent<PassCheckStatus>().PassCheckType == Config.PassCheckType.ComFront) {
			//前が線路上
			_frontRear = 1;
		} else if (other.transform.parent.parent.GetComponent<TrainMain>().EndTrainId ==
				 other.transform.parent.GetComponent<TrainStatus>().TrainId) {
			//最後尾が線路上
			_frontRear = 2;
		} else {
			return;
		}

		if (_passStat == 0) {
			_passStat = _frontRear;
			// IsChackPass reads index 3-ColId of a three-slot array, so ColId must be 1 or 2.
			if (!_fumikiriStatus.IsChackPass(ColId)) {
				_fumikiriStatus.AddPassCnt(ColId);
			}
		} else if(_passStat == 1) {
			//踏切内に入ったときは線路が短いので，想定される順序は，
			//①前部，後部　②後部，前部　の2種類．
			//入る時は問題なし．アームが下りる．
			//出るときに判断する．
			//④前部，後部　戻り　⑤後部，前部　戻り
			_passStat = 0;
			if (_frontRear == 1) {
				if (!_fumikiriStatus.IsChackPass(ColId)) {
					_fumikiriStatus.ReturnPassCnt(ColId);
				}
			} else if (_frontRear == 2) {
				if (_fumikiriStatus.IsChackPass(ColId)) {
					_fumikiriStatus.ReturnPassCnt(3-ColId);
				}
			}
		}else if(_passStat == 2) {
			_passStat = 0;
			if (_frontRear == 2) {
				if (!_fumikiriStatus.IsChackPass(ColId)) {
					_fumikiriStatus.ReturnPassCnt(ColId);
				}
			} else if (_frontRear == 1) {
				if (_fumikiriStatus.IsChackPass(ColId)) {
					_fumikiriStatus.ReturnPassCnt(3-ColId);
				}
			}
		}
		_frontRear = 0;
	}
}
