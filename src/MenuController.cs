/*
 * Runs the title menu: on Start it loads saved play data, resets per-run Config values and shows
 * only the first canvas. Canvas 1 lists stages four slots per page, revealed one by one by a
 * coroutine. OnPlay turns the page and pressed slot into Config.stageId and loads that stage's
 * scene, and canvas 2 holds the credits.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class MenuController : MonoBehaviour {
    public GameObject[] Canvas;
    public Texture2D[] Texture;
    public AudioClip Se;
    public string[] StageMix;

    private int _pageAllCnt;
    private int _missionCnt = 3;
    private int _page = 1;

    // Use this for initialization
    private void Start () {

        // Init Config
        Config.SetInitData();

        // プレイデータロード
        UserData.LoadPlayData();

        // 各種変数初期化
        Config.ResetDataByMenu();

        for (var i = 0; i < Canvas.Length; i++){
            if (i == 0){
                Canvas[i].SetActive(true);
            }else{
                Canvas[i].SetActive(false);
            }
        }
        
        // ゲームセンター情報
        Canvas[0].transform.FindChild("GameCenter").gameObject.SetActive(false);
    }

    public void OnStart(){
        SoundEffect();
        Canvas[1].gameObject.SetActive(true);
        InitMissionList();
    }

    private void InitMissionList(){
        // Four slots per page, e.g. stageCnt 9 gives floor(9 / 4) + 1 = 3 pages.
        _pageAllCnt = Mathf.FloorToInt(Config.stageCnt / (_missionCnt + 1)) + 1;
        UpdatePage();
    }

    /// <summary>
    /// Hides all slots, hides Pre on page 1 and Next on the last page, then restarts the reveal.
    /// </summary>
    private void UpdatePage(){
        Reset();

        if (_page == 1){
            Canvas[1].transform.FindChild("Pre").gameObject.SetActive(false);
        }else{
            Canvas[1].transform.FindChild("Pre").gameObject.SetActive(true);
        }

        if (_pageAllCnt == _page){
            Canvas[1].transform.FindChild("Next").gameObject.SetActive(false);
        }else{
            Canvas[1].transform.FindChild("Next").gameObject.SetActive(true);
        }
        StartCoroutine("ActiveList");
    }

    private void Reset(){
        for (var i = 0; i <= _missionCnt; i++){
            if (Canvas[1].transform.FindChild("Stage" + i).gameObject.activeInHierarchy){
                Canvas[1].transform.FindChild("Stage" + i).gameObject.SetActive(false);
            }
        }
    }
    
    /// <summary>
    /// Page 1 maps slots 0 to 3 to stages 0 to 3 and page 2 to stages 4 to 7. A slot appears only
    /// if its number is at most stageCnt, 0.3 s apart, and buffPage makes a run started for an
    /// earlier page stop after a page change.
    /// </summary>
    private IEnumerator ActiveList(){
        var missionNum = 0;
        var buffPage = _page;

        for (var i = 0; i <= _missionCnt; i++){
            if (_page >= 2){
                // くりさげ + 表示
                missionNum = i + (_page - 1) * (_missionCnt + 1);
            }else{
                missionNum = i + (_page - 1) * _missionCnt;
            }
            
            if (Config.stageCnt >= missionNum){
                yield return new WaitForSeconds(0.3f);
                if (buffPage != _page){
                    yield break;
                }
                if(!Canvas[1].transform.FindChild("Stage" + i).gameObject.activeInHierarchy){
                    Canvas[1].transform.FindChild("Stage" + i).gameObject.SetActive(true);
                }
                Canvas[1].transform.FindChild("Stage" + i).GetComponent<RawImage>().texture = Texture[missionNum];
            }
        }
    }

    /// <summary>
    /// Uses the same mapping as ActiveList, e.g. slot 1 on page 2 gives stage 5. A non-empty
    /// StageMix entry loads a different scene name while stageId keeps the list number.
    /// </summary>
    public void OnPlay(int id){
        SoundEffect();
        if (_page >= 2){
            Config.stageId = (_page - 1) * (_missionCnt + 1) + id;
        }else{
            Config.stageId = (_page - 1) * _missionCnt + id;
        }

        string stageName;
        if (StageMix[Config.stageId] != string.Empty){
            stageName = "Stage" + StageMix[Config.stageId];
        }
        else{
            stageName = "Stage" + Config.stageId;
        }

        GameObject.Find("LoadingScene").GetComponent<LoadingScene>().LoadByName(stageName);
    }

    public void OnMoreGame(){
        Application.OpenURL("http://www.studio-site.example");
    }
    public void OnTwitter()
    {
        Application.OpenURL("https://twitter.com/sample_account");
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

    /// <summary>
    /// Hides the stage list and the credits, whichever is open.
    /// </summary>
    public void OnClose(){
        if (Canvas[1].gameObject.activeInHierarchy){
            Canvas[1].SetActive(false);
        }

        if (Canvas[2].gameObject.activeInHierarchy){
            Canvas[2].SetActive(false);
        }
    }

    public void ShowLeaderBoard(){
    }

    public void OnCredit(){
        SoundEffect();
        Canvas[1].gameObject.SetActive(false);
        Canvas[2].gameObject.SetActive(true);
    }

    /// <summary>
    /// Plays Se once on this object's AudioSource, if Se is assigned.
    /// </summary>
    private void SoundEffect(){
        if (Se){
            GetComponent<AudioSource>().PlayOneShot(Se);
        }
    }
}
