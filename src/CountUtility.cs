/*
 * Splits a number into single digits for display, lowest digit first from slot 1, in one shared
 * static array.
 */
using UnityEngine;

/// <summary>
/// 配列で時間と速度を返す
/// </summary>
public class CountUtility : MonoBehaviour {

	static int _tempNum;		//仮の計算に使用
	static int _tempNum1;
	static int _tempNum2;
	static int _tempNum3;
	static int _tempNum4;
	/// <summary>
	/// Every call returns this same array, so an earlier result changes when either method runs
	/// again. Index 0 is never written.
	/// </summary>
	static int[] _timeScore = new int[7];

	//与えられた値を時刻に数値を配分して返す
	public static int[] MakeTime (int time){

		// 12345 splits into 123 and 45, then 123 into 3 and 2. The stored digits are [1]=5, [2]=4,
		// [3]=3, [4]=0, [5]=2, [6]=0.
		_tempNum2 = time / 100;
		_tempNum1 = time - ( _tempNum2 * 100 ) ;
		_tempNum3 = _tempNum2  % 60;
		_tempNum4 = _tempNum2 / 60;

		//１時間以上は表示しない仕様
		if(_tempNum4 >= 60){
			// From 360000 up, the quotient by 60 reaches 60 and all six digits become 9.
			_timeScore[6] = 9;
			_timeScore[5] = 9;
			_timeScore[4] = 9;
			_timeScore[3] = 9;
			_timeScore[2] = 9;
			_timeScore[1] = 9;
			
		//１時間未満ならば計算する
		}else{
			//秒単位の計算
			_tempNum = _tempNum1 / 10;
			_timeScore[2] = _tempNum;
			_tempNum1 -= _tempNum * 10;
			_timeScore[1] = _tempNum1;

			//分単位の計算
			_tempNum = _tempNum3 / 10;
			_timeScore[4] = _tempNum;
			_tempNum3 -= _tempNum * 10;
			_timeScore[3] = _tempNum3;

			//時単位の計算
			_tempNum = _tempNum4 / 10;
			_timeScore[6] = _tempNum;
			_tempNum4 -= _tempNum * 10;
			_timeScore[5] = _tempNum4;
		}
		
		return _timeScore;
	}

	//与えられた数値を速度に配分して返す
	public static int[] MakeSpeed(int speed){

		// 257 gives [3]=2, [2]=5, [1]=7. Slots 4 to 6 keep whatever MakeTime left there.
		_tempNum = speed / 100;
		_timeScore[3] = _tempNum;
		speed -= _tempNum * 100;

		_tempNum = speed / 10;
		_timeScore[2] = _tempNum;
		speed -= _tempNum  * 10;
		_timeScore[1] = speed;

		return _timeScore;

	}
}
