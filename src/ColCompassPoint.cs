/*
 * Trigger beside a junction that reacts to pass-check colliders through the parent's PointChange.
 * With ColMode 2 or below, only a ComRear collider has an effect: it resets the point with
 * ChangePointDefaultRev and sets signals 1 and 2 to Forward. With ColMode 4, the rear collider of
 * a train's last car destroys that whole train.
 */
using UnityEngine;

public class ColCompassPoint : MonoBehaviour {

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



		if(ColMode <= 2)
		{
			if((other.GetComponent<PassCheckStatus>().PassCheckType != Config.PassCheckType.Front) && (other.GetComponent<PassCheckStatus>().PassCheckType != Config.PassCheckType.ComRear))
				return;

			if(other.GetComponent<PassCheckStatus>().PassCheckType == Config.PassCheckType.ComRear){
				_pointChange.ChangePointDefaultRev();
				_pointChange.ChangeSignal(1, (int)Config.SignalName.Forward);
				_pointChange.ChangeSignal(2, (int)Config.SignalName.Forward);
			}
		}else if(ColMode == 4){
			// The train root is two levels above the collider. Only the car whose TrainId equals
			// the root's EndTrainId passes this check, so colliders on every other car are
			// ignored.
			if(other.transform.parent.parent.GetComponent<TrainMain>().EndTrainId != other.transform.parent.GetComponent<TrainStatus>().TrainId)
				return;

			if(other.GetComponent<PassCheckStatus>().PassCheckType != Config.PassCheckType.ComRear)
				return;
			
			// Destroys the train root, which takes all of its cars with it.
			Destroy(other.transform.parent.parent.gameObject);
		}
	}
}
