/*
 * Reports to the CameraCheck on the parent when a train's front, or the rear of its last car,
 * enters or leaves this trigger. Each report passes this point's FrontRear value, plus 1 for a
 * front marker or 2 for a rear marker.
 */
using UnityEngine;

public class HitPoint : MonoBehaviour {

	public int FrontRear;
	
	private CameraCheck _camCheck;
	private int _trainFrontRear;
	
//------------------------------------------------------------
//初期化
	void Start () {
		// A CameraCheck must be on the parent, because both trigger handlers call it without a
		// null check.
		_camCheck = transform.parent.GetComponent<CameraCheck>();
	}

//----------------------------------------------------
//当たり判定
	void OnTriggerEnter(Collider other) {

		//コライダーにスクリプトが設定されているならば
		if(other.GetComponent<PassCheckStatus>()){
			
		
			//前
			if( other.GetComponent<PassCheckStatus>().PassCheckType == Config.PassCheckType.Front ){
				_trainFrontRear = 1;

			//後ろ
			} else if( other.GetComponent<PassCheckStatus>().PassCheckType == Config.PassCheckType.Rear 
			          && other.transform.parent.parent.GetComponent<TrainMain>().EndTrainId == other.transform.parent.GetComponent<TrainStatus>().TrainId ){	
				//編成車の後ろなら
				_trainFrontRear = 2;

			//それ以外
			}else{
				// Ignored here: every other marker type, and rear markers of any car whose TrainId
				// differs from EndTrainId on the TrainMain two levels above the marker.
				return;
			}

			//判定へ渡す
			_camCheck.judgeCameraEntry(FrontRear,_trainFrontRear);
		}
	}

//----------------------------------------------------
//当たり判定終了
	void OnTriggerExit(Collider other) {

		//コライダーにスクリプトが設定されているならば
		if(other.GetComponent<PassCheckStatus>()){

			if( other.GetComponent<PassCheckStatus>().PassCheckType == Config.PassCheckType.Front ){
				_trainFrontRear = 1;
				
				//後ろ
			} else if( other.GetComponent<PassCheckStatus>().PassCheckType == Config.PassCheckType.Rear 
			          && other.transform.parent.parent.GetComponent<TrainMain>().EndTrainId ==  other.transform.parent.GetComponent<TrainStatus>().TrainId ){	
				//編成車の後ろなら
				_trainFrontRear = 2;
				
				//それ以外
			}else{
				return;
			}
			

			// Exit applies the same filter as entry before reporting, so CameraCheck is told about
			// the same kinds of markers leaving as entering.
			_camCheck.judgeCameraExit(FrontRear,_trainFrontRear);
		}
	}
}
