/*
 * Steers this object along the Target waypoints while the player's train is hidden. StartShip
 * hides RealTrain and canvas 0, shows Train and sets Move. Update then turns toward the current
 * target and moves forward, and ShipCol calls NextTarget on each target it touches. After the last
 * target the object is placed at a fixed pose and ActiveTrain restores RealTrain's cars and joints
 * to GameController's start poses before swapping the two objects back.
 */
using UnityEngine;
using System.Collections;

public class ShipControl : MonoBehaviour {
	public GameObject[] Target;

	public GameObject RealTrain;

	public GameObject Train;
	public bool Move;

	private int _shipSpeed;
	private int _targetCnt;

	public GameObject[] gameObj;

	//ゲームコントロール用
	private GameController _gameCont;

	void Start () {
		_gameCont = GameObject.FindWithTag("GameController").GetComponent<GameController>();

		Move = false;
		// Counting starts at 1, so Target[0] is never steered toward.
		_targetCnt = 1;
		_shipSpeed = 10;
	}
	
	/// <summary>
	/// Slerp with t = deltaTime turns part of the remaining angle each frame, so the heading eases
	/// toward the target. Movement follows the current facing at _shipSpeed units per second.
	/// </summary>
	void Update () {
		if(!Move){
			return;
		}

		//ターゲットに方向を向ける
		transform.rotation = Quaternion.Slerp
			(transform.rotation,
			 Quaternion.LookRotation(Target[_targetCnt].transform.position - transform.position),
			 Time.deltaTime);
		
		//前に進む
		transform.position += transform.forward * Time.deltaTime * _shipSpeed;
	}

	/// <summary>
	/// With 4 targets, _targetCnt goes 1, 2, 3; the hit at index 3 gives 3 + 1 &gt;= 4, which ends
	/// the trip.
	/// </summary>
	public void NextTarget(){
		//ターゲットが最後だったら
		if((_targetCnt + 1) >= Target.Length){
			Move = false;

			//終点にワープ
			transform.position = new Vector3(-93.3f, transform.position.y, 1182.96f);
			transform.eulerAngles = new Vector3(0f, 90f, 0f);

			StartCoroutine(ActiveTrain());
		}else{
			_targetCnt++;
		}
	}

	public void StartShip(int trainId){
		//通過駅UI非表示
		_gameCont.SetActiveCanvas(0, false);

		RealTrain.SetActive(false);
		Train.SetActive(true);

		Move = true;

		// Clears the shared accelerate, brake and back flags in Config as the trip begins.
		Config.accelate = false;
		Config.brake = false;
		Config.back = false;
	}

	public IEnumerator ActiveTrain(){
		//学習用電車を表示
		for(int i = 1;i <= 5;i++){
			// i runs 1 to 5 for cars and 1 to 4 for joints, so the GameController start arrays are
			// read at those indices and slot 0 is never used here.
			RealTrain.transform.FindChild("Train"+i).transform.position = _gameCont.StartTrainPosition[i];
			RealTrain.transform.FindChild("Train"+i).transform.eulerAngles = _gameCont.StartTrainAngle[i];

			if(i <= 4){
				RealTrain.transform.FindChild("Joint"+i).transform.position = _gameCont.StartJointPosition[i];
				RealTrain.transform.FindChild("Joint"+i).transform.eulerAngles = _gameCont.StartJointAngle[i];
			}
		}

		RealTrain.transform.position = new Vector3(-57f,208.65f,1183f);
		RealTrain.transform.eulerAngles = new Vector3(0f,90f,0f);

		yield return new WaitForSeconds(0f);

		Train.SetActive(false);
		RealTrain.SetActive(true);

		//通過駅UI表示
		_gameCont.SetActiveCanvas(0, true);
	}
}
