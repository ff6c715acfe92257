/*
 * Static helpers that save and load through PlayerPrefs and PlayerPrefsX; LoadPlayData syncs
 * Config's score, clear and crash values with storage.
 */
using UnityEngine;


public class UserData : MonoBehaviour {

	public static void LoadPlayData() {
		int firstFlg = LoadInt("FirstFlg");
		// GetInt gives 0 for a missing key, so 0 here marks the first run, and current Config
		// values are written out instead of read.
		if (firstFlg == 0) {
			SaveInt("FirstFlg", 1);
			//ベストスコア
			SaveIntArray("BestScore", Config.myBestScore);
			//クリア回数
			SaveIntArray("ClearCount", Config.myClearCount);
			Config.crashCnt = Config.crashMovieCnt;
			SaveInt("CrashCnt", Config.crashCnt);
		} else {
			// These replace the Config arrays with the stored ones, whose length is whatever was
			// saved.
			Config.myBestScore = LoadIntArray("BestScore");
			Config.myClearCount = LoadIntArray("ClearCount");
			Config.crashCnt = LoadInt("CrashCnt");
		}
	}

	//配列でセーブ
	public static void SaveIntArray(string pName, int[] pData) {
		PlayerPrefsX.SetIntArray(pName, pData);
	}

	//配列でロード
	public static int[] LoadIntArray(string pName) {
		return PlayerPrefsX.GetIntArray(pName);
	}

	//intでセーブ
	public static void SaveInt(string pName, int pData) {
		PlayerPrefs.SetInt(pName, pData);
	}

	//string型でintデータをセーブ
	public static void SaveIntStr(string pName, int pData) {
		// Stored as decimal text, the form LoadLong parses back.
		PlayerPrefs.SetString(pName, pData.ToString());
	}

	//stringでセーブ
	public static void SaveStr(string pName, string pData) {
		PlayerPrefs.SetString(pName, pData);
	}


	//intでロード
	public static int LoadInt(string pName) {
		return PlayerPrefs.GetInt(pName, 0);
	}

	//longでロード
	private static long LoadLong(string pName) {
		return long.Parse(PlayerPrefs.GetString(pName));
	}

	//stringでロード
	public static string LoadStr(string pName) {
		return PlayerPrefs.GetString(pName);
	}
}
