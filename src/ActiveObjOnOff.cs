/*
 * Checkpoint trigger that applies its Active pattern to the parent ActiveObj when a train front
 * enters. Two checkpoints take turns, and each records itself in PassId.
 */
using UnityEngine;

//使用方法
//ActiveObjをオブジェクトの親に設置

//オブジェクトをアクティブにしたい基点にActiveObjOnOffをセット
//ActObjsにアクティブにしたいオブジェクト
//IDにチェックポイントの順番
//Activeに表示する物をtrue
public class ActiveObjOnOff : MonoBehaviour {

	public int Id;
	public bool[] Active;
	
	//管理元オブジェクト
	ActiveObj _actObj;

//---------------------------------------------------------------	
//初期化処理
	void Start () {
		_actObj = transform.parent.GetComponent<ActiveObj>();
	}

	//当たったらチェックポイント上昇
	void OnTriggerEnter (Collider other){

		//編成車両にセットされているスクリプトを取得する
		if (!other.GetComponent<PassCheckStatus>()) return;

		//前方車両でないならば実行しない
		if (other.GetComponent<PassCheckStatus>().PassCheckType != Config.PassCheckType.Front) return;
		
		//最初の１回
		if(Id == 1){
			//1回目ならば2回目が通過していないと動かさない
			//2回目通過していたならば２回目オブジェクトを消す
			if(_actObj.PassId == 2){
				// Because PassId starts at 1, checkpoint 1 does nothing until checkpoint 2 has
				// been passed. Passing the same checkpoint twice in a row does nothing the second
				// time.
				_actObj.ActiveSetObjs(Active);
				_actObj.PassId = 1;
			}
		//２回目
		}else if(Id == 2){
			//２回目ならば最初のオブジェクトを消す
			if(_actObj.PassId == 1){
				_actObj.ActiveSetObjs(Active);
				_actObj.PassId = 2;
			}
		}
	}
}
