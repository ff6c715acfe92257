/*
 * Shows ExitCanvas at start. Load and LoadByName swap it for LoadCanvas and then load a scene
 * asynchronously, by build index or by name.
 */
using UnityEngine;
using System.Collections;

using UnityEngine.SceneManagement;

/// <summary>
/// ローディングって出したりしなかったり
/// </summary>
public class LoadingScene : MonoBehaviour {

	//回転中のキャンバス
	public GameObject ExitCanvas;

	//ローディングキャンバス
	public GameObject LoadCanvas;



//---------------------------------------------------------------
//初期化処理
	void Start () {

		//コールの時間を短くするために予めバン口字だけ出しておく
		ExitCanvas.SetActive(true);
		LoadCanvas.SetActive(false);

	}

//---------------------------------------------------------------
//引数指定による
	public void Load (int pSceneId) {

		// The coroutine is started by its name as a string, so the method must keep the name
		// LoadScene.
		StartCoroutine("LoadScene", pSceneId);
		
	}

	public void LoadByName (string pName) {
		
		// Likewise, the method must keep the name LoadSceneName.
		StartCoroutine("LoadSceneName", pName);
		
	}
//---------------------------------------------------------------
//コル処理

	IEnumerator LoadScene (int pSceneId) {

		//画像切り替え
		ExitCanvas.SetActive(false);
		LoadCanvas.SetActive(true);

		// The 0.2 s wait lets the loading canvas be drawn before the load begins.
		yield return new WaitForSeconds(0.2F);
		
		AsyncOperation async = SceneManager.LoadSceneAsync(pSceneId);

		yield return async;
	}

	
	IEnumerator LoadSceneName (string pName) {
		
		// Random.Range with ints excludes the upper bound, so any of the textures can be picked.
		// LoadCanvas needs its own ChangeTexture with an image 0.
		LoadCanvas.GetComponent<ChangeTexture>().Change(0, Random.Range (0, LoadCanvas.GetComponent<ChangeTexture>().Texture.Length));
		
		//画像切り替え
		ExitCanvas.SetActive(false);
		LoadCanvas.SetActive(true);
		
		yield return new WaitForSeconds(0.2F);
		
		AsyncOperation async = SceneManager.LoadSceneAsync(pName);
		
		yield return async;
	}
}
