/*
 * Starts the boat sequence once the player's train has stood inside this trigger at speed 1 or
 * below. After 1 second message 0 is shown; after 3 seconds it is cleared and the parent
 * ShipControl.StartShip is called. isStart stops the sequence from running again.
 */
using UnityEngine;

public class StartCol : MonoBehaviour {
	public GameObject Train;

	private bool isStart;

	public GameObject[] gameObj;

	//ゲームコントロール用
	private GameController _gameCont;

	private float _time;
	private int _process;

	// Use this for initialization
	void Start () {
		_gameCont = GameObject.FindWithTag("GameController").GetComponent<GameController>();

		isStart = false;
		
		_time = 0;
		_process = 0;
	}

	void OnTriggerStay(Collider other){
		if(isStart)
			return;

		//先頭車両
		if(other.transform.parent.parent.GetComponent<TrainMain>().Speed > 1f){
			_time = 0f;
			return;
		}

		_time += Time.deltaTime;

		// _process keeps each stage to a single run even though the timer keeps growing.
		if(_time >= 1f && _process == 0){
			_process = 1;
			_gameCont.MesStatus[0] = true;
			_gameCont.ResetMessage();
		}else if(_time >= 3f && _process == 1){
			isStart = true;
			_gameCont.MesStatus[0] = false;
			_gameCont.ResetMessage();

			//運転画面終了
			transform.parent.GetComponent<ShipControl>().StartShip(other.transform.parent.parent.GetComponent<TrainMain>().EndTrainId);
		}
	}
}
