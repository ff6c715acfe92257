/*
 * Shows a message when a train front enters while both Active and Show are set. It selects texture
 * TextureId for image 0 of the Canvas ChangeTexture, then runs GameController.ShowMessageBox for
 * MessTime seconds on this component. ActiveOnOff children set Active.
 */
using UnityEngine;


//使用方法
//OnOffメッセージボックを親に設置
//以下の項目を設定（名前が何text以下の大文字+勝手に付いてくるboxを探す）
	//見出し
	//説明文
	//OK
	//NG
	//ルール理由
	//ルール説明
	//ルール例
//ActiveObjOnOffをオブジェクトの親に設置

//オブジェクトをアクティブにしたい基点にActiveObjOnOffをセット
//ActObjsにアクティブにしたいオブジェクト
//IDにチェックポイントの順番
//Activeに表示する物をtrue

public class MessageBox : MonoBehaviour {

	//表示するテクスチャ番号
	public int TextureId;
	
	//一回だけ表示するオンオフ
	public bool Once;
	
	//表示する秒数
	public float MessTime;
	
	//表示オンオフ
	public bool Show;	
	
	//起動オンオフ
	public bool Active;
	
	//管理用
	GameController _gameCont;
	
	//画像の動的変更用
	ChangeTexture _changeTexture;

//----------------------------------------------------
//初期化処理
	void Start () {
		// Every message starts disarmed regardless of the inspector and waits for an ActiveOnOff
		// to arm it.
		Active = false;
		Show = true;

		_gameCont = GameObject.FindWithTag ("GameController").GetComponent<GameController>();
		_changeTexture = GameObject.FindWithTag ("Canvas").GetComponent<ChangeTexture>();
	}

//----------------------------------------------------
//当たり処理実行
	void OnTriggerEnter (Collider other){

		//起動時
		if(!Active)return;
		
		//表示オンオフ
		if(!Show)return;

		//編成車両にセットされているスクリプトを取得する
		if (!other.GetComponent<PassCheckStatus>()) return;
		
		//前方車両でないならば実行しない
		if (other.GetComponent<PassCheckStatus>().PassCheckType != Config.PassCheckType.Front) return;
		
		//一回のみならば
		if(Once){
			// With Once set, later passes are turned away by the Show check.
			Show = false;
		}
	
		//画像の指定
		_changeTexture.Change(0,TextureId);

		//表示時間の指定
		if(MessTime == 0.0F){
			// A MessTime of zero is overwritten with 2.5 s, and that value stays for later passes.
			MessTime = 2.5F;
		}

		//画像の表示
		StartCoroutine(_gameCont.ShowMessageBox(MessTime,false));
	}
}
