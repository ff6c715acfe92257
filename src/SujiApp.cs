/*
 * Shows an integer as digit images on the SUJI objects, least significant digit in SUJI[1].
 */
using UnityEngine;

public class SujiApp : MonoBehaviour {
	public Texture2D guiTime1;
	public Texture2D guiTime2;
	public Texture2D guiTime3;
	public Texture2D guiTime4;
	public Texture2D guiTime5;
	public Texture2D guiTime6;
	public Texture2D guiTime7;
	public Texture2D guiTime8;
	public Texture2D guiTime9;
	public Texture2D guiTime0;
	public GameObject[] SUJI;
	public int Counts;

	void Start () {
	}
	

	/// <summary>
	/// Reads slots 1 to Counts from the right end of the decimal text and hides slots past its
	/// length, so no leading zeros show; SUJI needs more than Counts entries. Example: 42 with
	/// Counts 3 puts 2 in SUJI[1] and 4 in SUJI[2], and hides SUJI[3]. number must be zero or more,
	/// since a minus sign would reach int.Parse, which throws FormatException.
	/// </summary>
	public void SujiSTS (int number) {
		string sujiData = number.ToString();
		
		// 数字の更新処理
		for (int i = 1; i <= Counts; i++) {
			if (sujiData.Length > i - 1) {
				int num = int.Parse(sujiData.Substring(sujiData.Length - i, 1));
				setSprite(SUJI[i], num);
				SUJI[i].SetActive(true);
			} else {
				SUJI[i].SetActive(false);
			}
		}
	}
	
	private void setSprite(GameObject objGemeTime, int num) {
		objGemeTime.GetComponent<UnityEngine.UI.RawImage>().texture = getTexture2D(num);
	}
	
	/// <summary>
	/// Maps 0 to 9 to the matching texture field and anything else to null; SujiSTS passes only
	/// single digits.
	/// </summary>
	private Texture2D getTexture2D(int num) {
		Texture2D texObj = null;
		switch (num) {
		    case 1:
			texObj = guiTime1;
			break;
		    case 2:
			texObj = guiTime2;
			break;
		    case 3:
			texObj = guiTime3;
			break;
		    case 4:
			texObj = guiTime4;
			break;
		    case 5:
			texObj = guiTime5;
			break;
		    case 6:
			texObj = guiTime6;
			break;
		    case 7:
			texObj = guiTime7;
			break;
		    case 8:
			texObj = guiTime8;
			break;
		    case 9:
			texObj = guiTime9;
			break;
		    case 0:
			texObj = guiTime0;
			break;
		    default:
			break;
		}
		return texObj;
	}

	public void hyouki (int number) {
		SujiSTS(number);
	}

}
