/*
 * Trigger logic for a merging junction, with state shared through the parent PointChange: a pass
 * count per incoming track, the signals, the point and nowCol. ColMode 1 and 2 sit on the two
 * incoming tracks. A front collider raises that track's count and stores the track in the train's
 * passPointId. If the junction was free it sets the signal and point; if the other track is
 * occupied, a computer train is braked and registered. ColMode 3 sits past the merge, where the
 * last car's rear collider lowers the stored track's count and reopens the junction.
 */
using UnityEngine;

public class ColMixPoint : MonoBehaviour {

	public int ColMode;
	
	private PointChange _pointChange;

	// Use this for initialization
	void Start () {
		_pointChange = transform.parent.GetComponent<PointChange>();
	}

	void OnTriggerEnter(Collider other){
		if(!other.GetComponent<PassCheckStatus>()){
			return;
		}

		if(ColMode == 1)
		{
			if(	(other.GetComponent<PassCheckStatus>().PassCheckType == Config.PassCheckType.Rear)	||
			    (other.GetComponent<PassCheckStatus>().PassCheckType == Config.PassCheckType.ComRear)	||
			    (other.GetComponent<PassCheckStatus>().PassCheckType == Config.PassCheckType.Hit))
				return;

			//2個目のコライダーは無視する
			if (other.GetComponent<PassCheckStatus>().PassCheckType == Config.PassCheckType.Front){
				// nowCol is shared by all three modes on this PointChange. Example: two Front hits
				// in a row here. The first sees nowCol other than 1, sets it to 1 and is counted;
				// the second sees 1, sets 3 and returns uncounted.
				if(_pointChange.nowCol == 1){
					_pointChange.nowCol = 3;
					return;
				}else{
					_pointChange.nowCol = 1;
				}
			}

			// The count for this train is added only at the end, so this test sees the junction as
			// it was before the train arrived. If both counts are zero the train takes the
			// junction and signal 2 goes to Stop.
			if(_pointChange.GetPassCnt(1) == 0 && _pointChange.GetPassCnt(2) == 0){
				_pointChange.ChangeSignal(2, (int)Config.SignalName.Stop);
			}else if(_pointChange.GetPassCnt(2) >= 1){
				if((other.GetComponent<PassCheckStatus>().PassCheckType == Config.PassCheckType.ComFront))
				{
					other.transform.parent.parent.GetComponent<TrainMain>().AddAutoBrakeCnt(true);
					_pointChange.SetComTrain(other.transform.parent.parent.gameObject);
				}
			}

			// The exit collider (ColMode 3) reads passPointId to know which track's count to
			// lower.
			other.transform.parent.parent.GetComponent<TrainMain>().passPointId = ColMode;

			_pointChange.AddPassCnt(1, true);
		}else if(ColMode == 2){
			if(	(other.GetComponent<PassCheckStatus>().PassCheckType == Config.PassCheckType.Rear) 		||
			    (other.GetComponent<PassCheckStatus>().PassCheckType == Config.PassCheckType.ComRear)	||
			    (other.GetComponent<PassCheckStatus>().PassCheckType == Config.PassCheckType.Hit))
				return;

			//2個目のコライダーは無視する
			if (other.GetComponent<PassCheckStatus>().PassCheckType == Config.PassCheckType.Front){
				if(_pointChange.nowCol == 2){
					_pointChange.nowCol = 1;
					return;
				}else{
					_pointChange.nowCol = 2;
				}
			}

			// Unlike track 1, a free junction here also throws the point to track 2 before signal
			// 1 is set to Stop.
			if(_pointChange.GetPassCnt(1) == 0 && _pointChange.GetPassCnt(2) == 0){
				_pointChange.ChangePoint(2);
				_pointChange.ChangeSignal(1, (int)Config.SignalName.Stop);
			}else if(_pointChange.GetPassCnt(1) >= 1){
				if((other.GetComponent<PassCheckStatus>().PassCheckType == Config.PassCheckType.ComFront))
				{
					other.transform.parent.parent.GetComponent<TrainMain>().AddAutoBrakeCnt(true);
					_pointChange.SetComTrain(other.transform.parent.parent.gameObject);
				}
			}

			other.transform.parent.parent.GetComponent<TrainMain>().passPointId = ColMode;

			_pointChange.AddPassCnt(2, true);
		}else if(ColMode == 3){
			if(	(other.GetComponent<PassCheckStatus>().PassCheckType == Config.PassCheckType.Front)		||
			    (other.GetComponent<PassCheckStatus>().PassCheckType == Config.PassCheckType.ComFront)	||
			    (other.GetComponent<PassCheckStatus>().PassCheckType == Config.PassCheckType.Hit))
				return;

			// Only the rear of the last car counts, so the track is freed once the whole train has
			// passed.
			if(other.transform.parent.parent.GetComponent<TrainMain>().EndTrainId != other.transform.parent.GetComponent<TrainStatus>().TrainId)
				return;

			//2個目のコライダーは無視する
			if (other.GetComponent<PassCheckStatus>().PassCheckType == Config.PassCheckType.Rear){
				// Same shared-nowCol filter as the entry modes: a Rear hit while nowCol is 3 sets
				// it to 2 and is dropped.
				if(_pointChange.nowCol == 3){
					_pointChange.nowCol = 2;
					return;
				}else{
					_pointChange.nowCol = 3;
				}
			}
			
			// The same call as on entry, with false instead of true. It targets the track stored
			// in passPointId by ColMode 1 or 2.
			_pointChange.AddPassCnt(other.transform.parent.parent.GetComponent<TrainMain>().passPointId, false);

			// The checks run after the decrement. Example: a train leaves from track 1 while one
			// waits on track 2, giving counts (0,1). Neither of the first two branches matches, so
			// signal 1 goes to Stop, signal 2 to Forward, the point moves to 2 and StartTrain
			// runs.
			if(_pointChange.GetPassCnt(1) == 0 && _pointChange.GetPassCnt(2) == 0){
				_pointChange.ChangeSignal(1, (int)Config.SignalName.Forward);
				_pointChange.ChangeSignal(2, (int)Config.SignalName.Forward);
				_pointChange.ChangePointDefault();
			}else if(_pointChange.GetPassCnt(1) >= 1){
				_pointChange.ChangeSignal(1, (int)Config.SignalName.Forward);
				_pointChange.ChangeSignal(2, (int)Config.SignalName.Stop);
				_pointChange.ChangePointDefault();

				_pointChange.StartTrain();
			}else if(_pointChange.GetPassCnt(2) >= 1){
				_pointChange.ChangeSignal(1, (int)Config.SignalName.Stop);
				_pointChange.ChangeSignal(2, (int)Config.SignalName.Forward);
				_pointChange.ChangePoint(2);

				_pointChange.StartTrain();
			}
		}
	}
}
