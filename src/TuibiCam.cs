/*
 * Each LateUpdate, copies TS's rotation and TG's position onto this object, after both have moved
 * that frame. A target that is unset is skipped.
 */
using UnityEngine;

public class TuibiCam : MonoBehaviour {

	//追尾カメラ位置
	public GameObject TS;
	public GameObject TG;
	
//------------------------------------------------------------
	//開始処理
	void Start () {
		
	}

//------------------------------------------------------------
	//以下回転処理後の位置なので注意
	void LateUpdate () {

		if(TS){
			//自キャラの回転をトレース
			transform.eulerAngles = TS.transform.eulerAngles;
		}
		if(TG){
			//自キャラの位置をトレース
			transform.position = TG.transform.position;

		}
	}
}
