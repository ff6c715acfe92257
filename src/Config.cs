/*
 * Holds the game's shared state in static fields: driving flags, per-stage score and clear arrays,
 * stage tables and enums that other scripts compare against. SetInitData fills defaults and stage
 * tables once, guarded by read, and ResetDataByMenu clears only retry. UserData.LoadPlayData
 * copies crashMovieCnt into crashCnt on first run, so SetInitData must run first or that copy gets
 * 0.
 */
using UnityEngine;

public class Config : MonoBehaviour {
	static public int gameMode;   // 0:手動停止1:自動停止2:手動発車3:自動発車
	static public bool accelate;  //アクセルを踏んでるか
	static public bool brake;	 //ブレーキを踏んでるか
	static public bool back;		//リバーサーを入れてるかどうか

	static public bool stationStop; //停止位置
	static public int passClearNo;  //パス通過クリア回数
	static public int cameraMode;   //0:俯瞰1:カメラ追尾

	static public bool read = false;
	static public int stageId;
	/// <summary>
	/// Sized for 100 entries, indexes 0 to 99, the highest being the stageId that SetInitData sets.
	/// </summary>
	static public int[] myBestScore = new int[100];
	static public int[] myClearCount = new int[100];
	static public bool retry;
	static public int crashCnt;
	static public int crashMovieCnt;

	/// <summary>
	/// SetStageProperty names all nine entries but sets difficulty and level only from index 1, so
	/// index 0 of those two stays 0.
	/// </summary>
	static public string[] stageName = new string[9];
	static public int[] stageDifficult = new int[9];
	static public int[] stageLevel = new int[9];
	static public int stageCnt;
	static public int onceMsg;

	//PassCheckの種類
	public enum PassCheckType {
		Front = 0,
		Rear = 1,
		ComFront = 2,
		ComRear = 3,
		Hit = 4,
		/// <summary>
		/// Same value 0 as Front, so a test against Player also matches Front.
		/// </summary>
		Player = Front, //自車の先頭
	}

	//停車時の振る舞い
	public enum StationArriveType {
		Normal = 0,   //普通
		Express = 1,  //通過
		SuperExp = 2, //直通
	}

	//出発時の振る舞い
	public enum StationGimmickType {
		Opposition = 0, //様子見
		Default = Opposition,
		Passing = 1,    //通過列車
	}

	//ゲームモード
	public enum GameMode {
		LEARNING = 2, //手動発車
	}

	//信号の色
	public enum SignalName {
		Forward = 1, //青
		Caution = 2, //黄
		Stop = 3,    //赤
	}

	//エントリーポイント設定チェック
	static public int[] playerEnterPointId = new int[27];
	static public int[] com1EnterPointId = new int[27];
	static public int[] com2EnterPointId = new int[27];
	static public int[] playerEnterCnt = new int[27];
	static public int[] comEnterCnt = new int[27];

	static public void SetInitData () {
		// Only the first call does any work; later calls return at once and keep whatever the
		// fields then hold.
		if (!read) {
			read = true;
		} else {
			return;
		}
		crashMovieCnt = 3;
		stageId = 99;
		accelate = false;
		brake = false;
		passClearNo = 0;
		stageCnt = 6;
		// Only the score array is zeroed; myClearCount is zero only because new int arrays start
		// at 0.
		InitArray(myBestScore);
		SetStageProperty();
	}
	
	static public void ResetDataByMenu () {
		retry = false;
	}

	static private void InitArray (int[] array) {
		for (int i = 0; i < array.Length; i++) {
			array[i] = 0;
		}
	}

	static private void SetStageProperty () {
		stageName[0] = "Stage 0";
		stageName[1] = "Stage 1";
		stageName[2] = "Stage 2";
		stageName[3] = "Stage 3";
		stageName[4] = "Stage 4";
		stageName[5] = "Stage 5";
		stageName[6] = "Stage 6";
		stageName[7] = "Stage 7";
		stageName[8] = "Stage 8";

		stageDifficult[1] = 95;
		stageDifficult[2] = 90;
		stageDifficult[3] = 85;
		stageDifficult[4] = 80;
		stageDifficult[5] = 75;
		stageDifficult[6] = 70;
		stageDifficult[7] = 65;
		stageDifficult[8] = 60;

		stageLevel[1] = 1;
		stageLevel[2] = 2;
		stageLevel[3] = 2;
		stageLevel[4] = 3;
		stageLevel[5] = 3;
		stageLevel[6] = 4;
		stageLevel[7] = 4;
		stageLevel[8] = 5;
	}
}
