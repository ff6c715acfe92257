/*
 * Connects AdColony events, configures the SDK and plays incentivized videos on request. A
 * successful reward result finds the object tagged GameController and restores the player's life.
 * Initialize must run before PlayV4VCAd, because availability and results arrive only through the
 * handlers it subscribes.
 */
using UnityEngine;

public class MyV4VC : MonoBehaviour 
{
	private GameController _gameCont;

	//広告のゾーン
	public string ZoneId = "YOUR_ADCOLONY_ZONE_ID";

	void Start () {
		Initialize();
	}

	public void Initialize()
	{
		///初期化を行います。zone_idsパラメーターは、新しい動画広告またはインセンティブ付きV4VC動画広告の再生が可能なゾーン情報です
		UnityEngine.Debug.Log("++++++ MyV4VC Initialize ++++++");
		
		// 通常の動画広告をコントロールする場合のイベントデリゲートの設定
		AdColony.OnVideoFinished += OnVideoFinished; 
		
		// インセンティブ付き動画広告をカスタマイズするためのイベントデリゲートの設定
		AdColony.OnV4VCResult += OnV4VCResult; 
		
		// 広告の取得状況のコントロールイベントの設定
		AdColony.OnAdAvailabilityChange += OnAdAvailabilityChange;
		
		// The handlers are attached before Configure, so events raised once the SDK starts reach
		// them.
		AdColony.Configure("version:1.0,store:google", "YOUR_ADCOLONY_APP_ID", new string[]{ZoneId});
	}
	
	public void PlayV4VCAd(string zoneID, bool prePopup, bool postPopup)
	{
		// When the zone has no video ready, this only logs, and no reward callback follows.
		if (AdColony.IsV4VCAvailable(zoneID)) 
		{
			UnityEngine.Debug.Log("Play AdColony V4VC Ad");
			// オファーオプションで表示するか。（動画開始前に選択を迫る）
			if (prePopup) 
			{
				AdColony.OfferV4VC(postPopup, zoneID);
			}
			//オファーオプションなしで表示するか。
			else 
			{
				AdColony.ShowV4VC(postPopup, zoneID);
			}
		}
		else 
		{
			UnityEngine.Debug.Log("V4VC Ad Not Available");
		} 
	}

	void OnVideoFinished (bool ad_was_shown) 
	{
		UnityEngine.Debug.Log("On Video Finished");
	}

	void OnAdAvailabilityChange (bool available, string zoneId) 
	{
		UnityEngine.Debug.Log("++++++++ On Video OnAdAvailability +++++++++");
		if (available == true)
		{
			UnityEngine.Debug.Log ("++++++++ On Video OnAdAvailability Available +++++++++");
		}
	}

	void OnV4VCResult (bool success, string name, int amount) 
	{
		
		if (success) 
		{
			// ここからリワードの内容
			UnityEngine.Debug.Log ("++++++++++++ V4VC SUCCESS: name = " + name + ", amount = " + amount);
			// This lookup runs on every reward, so an object tagged GameController with a
			// GameController component must exist at that moment.
			UnityEngine.GameObject.FindWithTag("GameController").GetComponent<GameController>().RecoverLife();
		} 
		else 
		{
			UnityEngine.Debug.LogWarning("V4VC FAILED!");
		}
	}

}
