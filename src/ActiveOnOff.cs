/*
 * When a train front enters, copies this trigger's Active value onto the parent MessageBox, arming
 * or disarming it.
 */
using UnityEngine;

//使用方法
//MessageBoxをオブジェクトの親に設置

//オブジェクトをアクティブにしたい基点にActiveObjOnOffをセット
//Activeに表示する物をtrue

public class ActiveOnOff : MonoBehaviour {

	public bool Active;

	//当たったらメッセージボックスを管理するスクリプトへ条件を渡す（ON・OFF）
	void OnTriggerEnter (Collider other){

		//編成車両にセットされているスクリプトを取得する
		if (!other.GetComponent<PassCheckStatus>()) return;
		
		//前方車両でないならば実行しない
		if (other.GetComponent<PassCheckStatus>().PassCheckType != Config.PassCheckType.Front) return;
		
		if(Active){
			// A MessageBox must sit on the parent object.
			transform.parent.GetComponent<MessageBox>().Active = true;
		}else{
			transform.parent.GetComponent<MessageBox>().Active = false;
		}

	}
}
