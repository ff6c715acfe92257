/*
 * Runs the title menu across five canvases. OnStart moves from 0 to 1, OnAreaSelect from 1 to the
 * mission list on 2, OnCredit shows 3, and OnHelp and OnMode overlay 4. Every button plays the
 * sound effect first, and OnClose backs out one level. The mission list shows four missions per
 * page: UpdatePage hides the old entries, sets the Previous and Next buttons, and starts
 * ActiveList, which reveals each entry after a delay.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class TopMenu : MonoBehaviour {
	public GameObject[] Canvas;
	public Texture2D[] texture;

	public AudioClip Se;

	private int _pageAllCnt;
	private int _areaId;

	/// <summary>
	/// _page is 1-based and is shared by the help and mission pages.
	/// </summary>
	private int _missionCnt = 4;
	private int _page = 1;

	// Use this for initialization
	void Start () {
		ChangeLangDisp();
	}

	void ChangeLangDisp(){

	}

	public void OnStart(){
		SoundEffect();
		Canvas[0].gameObject.SetActive(false);
		Canvas[1].gameObject.SetActive(true);
	}

	public void SoundEffect(){
		// Plays through the AudioSource on this object; nothing plays when Se is unset.
		if(Se){
			GetComponent<AudioSource>().PlayOneShot(Se);
		}
	}

	public void OnGameCenter(){

	}
	
	public void OnGekisou(){
		SoundEffect();
		Application.OpenURL("https://store.example/app/train-race");
	}

	public void OnMoreGame(){
		SoundEffect();
		Application.OpenURL("http://www.games.example");
	}

	public void OnHelp(){
		SoundEffect();
		Canvas[4].gameObject.SetActive(true);
	}

	public void OnHelpNext(){
		SoundEffect();
		_page++;
		HelpPageUpdate();
	}

	public void OnHelpPreview(){
		SoundEffect();
		_page--;
		HelpPageUpdate();
	}

	/// <summary>
	/// Only the Previous button is toggled here, hidden on page 1.
	/// </summary>
	void HelpPageUpdate(){
		if(_page == 1){
			Canvas[4].transform.FindChild("Previous").gameObject.SetActive(false);
		}else{
			Canvas[4].transform.FindChild("Previous").gameObject.SetActive(true);
		}
	}
	 
	public void OnCredit(){
		SoundEffect();
		Canvas[0].gameObject.SetActive(false);
		Canvas[1].gameObject.SetActive(false);
		Canvas[2].gameObject.SetActive(false);
		Canvas[3].gameObject.SetActive(true);
		Canvas[4].gameObject.SetActive(false);
	}

	public void OnMode(){
		SoundEffect();
		Canvas[4].gameObject.SetActive(true);
	}

	public void ChangeMode(int mode){
	}
	
	void InitMissionList(){
		// Ceiling division: with stageCnt 10, (10 + 4 - 1) / 4 = 3 pages.
		_pageAllCnt = (Config.stageCnt + _missionCnt - 1) / _missionCnt;
		UpdatePage();
	}

	public void OnNext(){
		SoundEffect();
		_page++;
		UpdatePage();
	}

	public void OnPreview(){
		SoundEffect();
		_page--;
		UpdatePage();
	}

	public void OnAreaSelect(int id){
		SoundEffect();
		_areaId = id;
		Canvas[1].gameObject.SetActive(false);
		Canvas[2].gameObject.SetActive(true);
		InitMissionList();
	}

	public void OnPlay(int id){
		SoundEffect();
		// id is the slot on the page, from 1 to 4. Page 2, slot 3 gives 3 + 1 * 4 = 7, which loads
		// scene "Stage7".
		int missionId = id + (_page - 1) * _missionCnt;
		Config.stageId = missionId;
		GameObject.Find("LoadingScene").GetComponent<LoadingScene>().LoadByName("Stage" + missionId);
	}

	public void OnClose(){
		SoundEffect();
		// Closes the topmost layer first: the overlay, then the mission list (back to area select,
		// with the page reset), then area select or credits back to canvas 0.
		if(Canvas[4].gameObject.activeInHierarchy){
			Canvas[4].gameObject.SetActive(false);
		}else if(Canvas[2].gameObject.activeInHierarchy){
			Canvas[2].gameObject.SetActive(false);
			Canvas[1].gameObject.SetActive(true);
			_page = 1;
		}else if(Canvas[1].gameObject.activeInHierarchy){
			Canvas[1].gameObject.SetActive(false);
			Canvas[0].gameObject.SetActive(true);
		}else if(Canvas[3].gameObject.activeInHierarchy){
			Canvas[3].gameObject.SetActive(false);
			Canvas[0].gameObject.SetActive(true);
		}
	}
	
	void UpdatePage(){
		Reset();
		if(_page == 1){
			Canvas[2].transform.FindChild("Previous").gameObject.SetActive(false);
		}else{
			Canvas[2].transform.FindChild("Previous").gameObject.SetActive(true);
		}

		// Next is hidden on the last page.
		if(_pageAllCnt == _page){
			Canvas[2].transform.FindChild("Next").gameObject.SetActive(false);
		}else{
			Canvas[2].transform.FindChild("Next").gameObject.SetActive(true);
		}

		// Each call starts a new ActiveList; an older one still running stops at its buffPage
		// check.
		StartCoroutine("ActiveList");
	}
	
	void Reset(){
		for(int i = 1;i <= _missionCnt;i++){
			// Only entries that are showing are hidden, together with their Mask child.
			if(Canvas[2].transform.FindChild("Mission" + i).gameObject.activeInHierarchy){
				Canvas[2].transform.FindChild("Mission" + i + "/Mask").gameObject.SetActive(false);
				Canvas[2].transform.FindChild("Mission" + i).gameObject.SetActive(false);
			}
		}
	}

	//ページのミッションを順に表示
	IEnumerator ActiveList(){
		// Captures the page so that a page change during the delays ends this reveal.
		int buffPage = _page;
		for(int i = 1;i <= _missionCnt;i++){
			int missionId = i + (_page - 1) * _missionCnt;
			// Stops at the first mission past stageCnt. With stageCnt 10, page 3 shows only
			// missions 9 and 10.
			if(missionId > Config.stageCnt) yield break;
			yield return new WaitForSeconds(0.3f);
			if(buffPage != _page) yield break;
			Canvas[2].transform.FindChild("Mission" + i).gameObject.SetActive(true);
			// texture is indexed by mission id, so texture[0] is never used here.
			Canvas[2].transform.FindChild("Mission" + i).GetComponent<RawImage>().texture = texture[missionId];
		}
	}
}
