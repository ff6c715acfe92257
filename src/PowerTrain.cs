/*
 * When a train front enters, starts PowerMoment(Power) on the TrainController of both the Front
 * and Rear of each car, from Train1 up to EndTrainId.
 */
using UnityEngine;

/// <summary>
/// 指示でダッシュや移動などをさせる
/// </summary>
public class PowerTrain : MonoBehaviour {

	//変更値
	public int Power;
	
	GameObject _trainRoot;
	
	Vector3 _dirTrain;
	
//----------------------------------------------------
//初期化処理
	void Start () {
		
		//編成のルート取得
		_trainRoot = GameObject.FindWithTag ("TrainRoot");
	}

//----------------------------------------------------
//当たりはじめならば編成車両へ力を与える
	void OnTriggerEnter (Collider other){

		//編成車両にセットされているスクリプトを取得する
		if (!other.GetComponent<PassCheckStatus>()) return;
		
		//前方車両でないならば実行しない
		if (other.GetComponent<PassCheckStatus>().PassCheckType != Config.PassCheckType.Front) return;

		//現在の編成分の車両へ力を伝える
		for(int i = 1; i <= _trainRoot.GetComponent<TrainMain>().EndTrainId; i++){

			//編成車両が存在する場合
			if(_trainRoot.transform.FindChild("Train" + i)){
				
				//車両へ直接力を与える
				StartCoroutine(_trainRoot.transform.FindChild("Train" + i + "/Front").GetComponent<TrainController>().PowerMoment(Power));
				// These coroutines run on this component, so they stop if this object is
				// deactivated or destroyed.
				StartCoroutine(_trainRoot.transform.FindChild("Train" + i + "/Rear").GetComponent<TrainController>().PowerMoment(Power));

			}else{
				// The loop ends at the first missing car, and cars after a gap get no power.
				break;
			}
		}
	}
}
