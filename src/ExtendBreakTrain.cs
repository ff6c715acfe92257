/*
 * When a train front leaves this trigger, calls ExtendBreakTime(ExtendTime) on each car's
 * BreakJoint. Cars run from Train1 up to the TrainMain EndTrainId under the TrainRoot-tagged
 * object.
 */
using UnityEngine;

/// <summary>
/// チェックポイントに到達した編成を一定時間だけ壊れなくして、探索を促す
/// </summary>
public class ExtendBreakTrain : MonoBehaviour {

	//破壊が始まるまでの時間
	public float ExtendTime;

	GameObject _trainRoot;

//---------------------------------------------------------------
//初期化処理
	void Start () {
		_trainRoot = GameObject.FindWithTag ("TrainRoot");
	}

//---------------------------------------------------------------
	//コライダーにあたり入ったら設定された時間だけ壊れないようにする
	void OnTriggerExit(Collider other) {
		
		//編成車両にセットされているスクリプトを取得する
		if (!other.GetComponent<PassCheckStatus>()) return;
		
		//前方車両でないならば実行しない
		if (other.GetComponent<PassCheckStatus>().PassCheckType != Config.PassCheckType.Front) return;
		
		//現在の編成分の車両へ抜けた力を伝える
		for(int i = 1; i <= _trainRoot.GetComponent<TrainMain>().EndTrainId; i++){

			//編成車両が存在する場合
			if(_trainRoot.transform.FindChild("Train" + i)
			   && _trainRoot.transform.FindChild("Train" + i).gameObject.activeInHierarchy){
				
				//車両の中心に存在する壊れる力を管理しているスクリプト実行
				_trainRoot.transform.FindChild("Train" + i + "/BodyCenterPoint").GetComponent<BreakJoint>().ExtendBreakTime(ExtendTime);
				
			}else{
				// Cars are visited in order and the loop stops at the first missing or inactive
				// car, so cars after it get no extension.
				break;
			}
		}
	}
}
