/*
 * When a train front enters during an active window, moves that train's camera to checkPoint and
 * gives the camera's TuibiCamTrain its look target, trace settings and offset. ActiveOn opens the
 * window for two seconds. Start opens it once, and a TraceActive with passActive opens it again.
 */
using UnityEngine;
using System.Collections;


//カメラ設定
//カメラ視点管理オブジェクトにＴｒａｃｅＣａｍをセットし
//チェックポイント毎にＴｒａｃｅＣａｍをセット
//車両設定
//車両にBuhinスクリプトを設定し

//ビルドインカメラまでも管理するので列車ごとにカメラ用意しておく
//カメラ用意
//TuibiCamTrain
//MouseOrbitImproved
//カメラの親にTuibiCamをセットし

public class TraceCam : MonoBehaviour {

	//一回目の処理かのチェック
	public bool start;
	
	//オブジェクトをトレースするかの指定
	public bool trace;
	
	//トレースする対象
	public GameObject tracefix;

	//動作オンオフ
	public bool active;
	
	//カメラ視点
	public GameObject checkPoint;
	
	//列車視点
	public GameObject trainPos;
	
	//カメラ本体
	public GameObject cam;

	//視野の変更
	public float fieldofview;

	public GameObject tg;

//----------------------------------------------------------
	//初期化処理
	void Start () {
		StartCoroutine(ActiveOn());
	}

//----------------------------------------------------
//当たり判定処理
	void OnTriggerEnter (Collider other){

		//動作オンオフ
		if(!active)return;

		//編成車両にセットされているスクリプトを取得する
		if (!other.GetComponent<PassCheckStatus>()) return;
		
		//前方車両でないならば実行しない
		if (other.GetComponent<PassCheckStatus>().PassCheckType != Config.PassCheckType.Front) return;
		
		//車両の設定
		trainPos = other.GetComponent<Buhin>().Train1;
		
		//カメラの設定
		cam = other.GetComponent<Buhin>().Cam;

		//視野指定があった場合
		if(fieldofview != 0.0F){
			// The entering marker must carry a Buhin that supplies Train1 and Cam. A fieldofview
			// of zero means 40 degrees.
			cam.GetComponent<Camera>().fieldOfView = fieldofview;
		//指定が無い場合
		}else{
			cam.GetComponent<Camera>().fieldOfView = 40.0F;
		}


		//位置情報渡し
		cam.transform.position = checkPoint.transform.position;

		//ターゲットの処理
		if(tg){
			cam.GetComponent<TuibiCamTrain>().tg = tg;
			// With tg set, the camera aims at tg. Otherwise it aims at TuibiCamTrain.Target, and
			// any earlier tg is cleared.
			cam.transform.LookAt(cam.GetComponent<TuibiCamTrain>().tg.transform);
		}else{
			cam.transform.LookAt(cam.GetComponent<TuibiCamTrain>().Target.transform);
			cam.GetComponent<TuibiCamTrain>().tg = null;
		}
		cam.transform.position = checkPoint.transform.position;
		//情報受け渡し
		cam.GetComponent<TuibiCamTrain>().trace = trace;
		cam.GetComponent<TuibiCamTrain>().tracefix = tracefix;
		cam.GetComponent<TuibiCamTrain>().trainPos = trainPos;
		// distance is the offset from train to checkpoint. For example, a checkpoint at (10,5,0)
		// with the train at (0,0,0) gives (10,5,0).
		cam.GetComponent<TuibiCamTrain>().distance = checkPoint.transform.position - trainPos.transform.position;
		
		
		

	}

//----------------------------------------------------
	//動作するまでの時間

	public IEnumerator ActiveOn () {
		
		active = true;
		
		yield return new WaitForSeconds(2.0F);
		// After 2 s, entries are ignored until ActiveOn is started again.
		active=false;
		
		yield break;
	}
}
