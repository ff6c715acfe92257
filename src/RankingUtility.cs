/*
 * Wraps Unity's Social API. Auth records whether the local user signed in, and leaderboard display
 * and score reporting do nothing until that has succeeded. Achievements are loaded into a
 * dictionary keyed by id. Reporting an achievement goes through a native function.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Runtime.InteropServices;
using UnityEngine.SocialPlatforms;

public class RankingUtility
{
	// 認証情報
	public static bool successAuth = false;

	//認証処理
	public static void Auth()
	{
		// Authenticate answers later through ProcessAuthentication, so successAuth stays false
		// until that callback runs.
		UnityEngine.Social.localUser.Authenticate(ProcessAuthentication);
	}

	private static void ProcessAuthentication(bool success)
	{
		successAuth = success;
	}


	// 全プレイヤー：指定したリーダーボードの内容を表示する
	public static void ShowLeaderboardUI()
	{
		if (!successAuth) return;
		UnityEngine.Social.ShowLeaderboardUI();
	}

	// スコアを登録する
	public static void ReportScoreNormal(string boardId, Int64 score)
	{
		if (!successAuth) return;
		
		// The report's result is ignored.
		UnityEngine.Social.ReportScore(score, boardId, success =>
		               {
			               return;
		               });
	}

	// アチーブメントのロード
	public static void LoadAchievements(LoadAchievementsHandler handler, int handlerArg = 0)
	{
		// The callback runs when the platform answers. It rebuilds dic and currentAchivements from
		// scratch, then calls handler with handlerArg.
		Social.LoadAchievements( (IAchievement[] achievements) => 
		            {
			            // アチーブメントの存在チェック用ディクショナリ
			            dic = new Dictionary<string, IAchievement>();
			            
			            foreach (IAchievement a in achievements)
			            {
				            // If an id repeats, the last achievement with that id is kept.
				            dic[a.id] = a;
			            }
			            
			            currentAchivements = achievements;
			            
			            if (handler != null) handler(handlerArg);
			            
			            return;
		            }
		            );
	}

	// アチーブメントの通知
	public static void ReportAchievementScore(string achievementID)
	{
		// Calls the native _ReportAchievement directly with 100 percent, without the successAuth
		// check or the Social API.
		_ReportAchievement(achievementID, 100.0f);
	}
	
	// アチーブメント用データ格納配列
	private static IAchievement[] currentAchivements;
	
	// アチーブメント用データ格納ディクショナリ
	private static Dictionary<string, IAchievement> dic;

	// ハンドラプロトタイプ宣言
	public delegate void LoadAchievementsHandler(int handlerArgument);
	
	

	// -----------------------
	// アチーブメントのネイティブ通知
	// -----------------------
	[DllImport("__Internal", EntryPoint="_ReportAchievement")]
	private static extern void _ReportAchievement(string achievementID, float progress);
	
	// コールバック用変数
	static Action<bool> bj;
}
