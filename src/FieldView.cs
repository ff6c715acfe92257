/*
 * When a train front enters, starts a coroutine on the Camera of CameraBase under TrainRoot. It
 * steps the camera's field of view toward FieldOfView by one degree every 0.04 s.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// ビューフィールドの変更
/// </summary>
public class FieldView : MonoBehaviour {

	//変更値
	public int FieldOfView;

	Camera _camera;

	float _nowVal;

//----------------------------------------------------
//初期化処理
	void Start () {
		
		//カメラ要素取得
		_camera = GameObject.FindWithTag ("TrainRoot").transform.FindChild("CameraBase").GetComponent<Camera>();

	}

//----------------------------------------------------
/// <summary>
/// 値の変更
/// </summary>
	IEnumerator ChangeView () {

		//現在値
		_nowVal = _camera.fieldOfView;

		//現在値よりも目標値が上ならば
		if(_nowVal < FieldOfView){

			//徐々に上げる
			for(float i = _nowVal; i <= FieldOfView ; i++){
				// Going from 60 to 70 sets 60, 61 and so on up to 70: eleven steps in about 0.44
				// s. From a fractional start such as 60.5, the last value set is 69.5.
				_camera.fieldOfView = i;
				yield return new WaitForSeconds(0.04F);
			}	

		//目標値が下ならば
		}else if(_nowVal > FieldOfView){

			//徐々に下げる
			for(float i = _nowVal; i >= FieldOfView ; i--){
				_camera.fieldOfView = i;
				yield return new WaitForSeconds(0.04F);
			}	
		}
		
		yield return null;
	}

//----------------------------------------------------
//当たりはじめならば視界のＦＯＶを徐々に変更する
	void OnTriggerEnter (Collider other){

		//編成車両にセットされているスクリプトを取得する
		if (!other.GetComponent<PassCheckStatus>()) return;
		
		//前方車両でないならば実行しない
		if (other.GetComponent<PassCheckStatus>().PassCheckType != Config.PassCheckType.Front) return;
		
		//視界変更処理（コルーチン）
		StartCoroutine(ChangeView());
	}
}
