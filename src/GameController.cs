/*
 * Runs one stage of the train game from start to result or game over. StartGameControl, run from
 * SceneSetting.Start, resets the shared Config input flags and counters, activates the chosen
 * stage object, and caches canvases, cameras and train sounds. It then records the cars' start
 * poses and either plays a five-second ready sequence or, on a retry, skips it. Config.gameMode is
 * the shared state that gates everything: 1 is the ready phase, 2 pauses input and per-frame
 * logic, and 3 is driving, entered through StartAction. A run ends in AcitonResult, which totals
 * and saves the score, or in AcitonGameOver, which spends a life and offers retry, menu or a
 * rewarded movie.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameController : MonoBehaviour {
    /// <summary>
    /// When true, StartGameControl enters mode 3 at once, shows the driving canvases and leaves the
    /// train where the scene placed it.
    /// </summary>
    public bool TestMode = false;
    public GameObject[] StageObj;
    public GameObject[] Messages;
    public Material[] ColorMat;
    public GameObject SignalCheck;
    /// <summary>
    /// Set to 1 by CheckDepartureHorn while the departure prompt is open; PlayHorn only counts as a
    /// departure while it is 1.
    /// </summary>
    public int DepartureStat;
    public int ChangeColorId;
    public int StationClearNo;
    /// <summary>
    /// One visibility flag per entry of Messages; set a flag and call ResetMessage, which copies
    /// every flag onto its message object.
    /// </summary>
    public bool[] MesStatus;
    /// <summary>
    /// Indexed 1 to 5 by car number (Train1..Train5) and the joint arrays 1 to 4, so index 0 stays
    /// unused.
    /// </summary>
    public Vector3[] StartTrainPosition;
    public Vector3[] StartTrainAngle;
    public Vector3[] StartJointPosition;
    public Vector3[] StartJointAngle;
    /// <summary>
    /// Cached bonus amounts by bonus id; 0 means not fetched yet, and AddBonus fills it from
    /// SceneSetting.BonusScore on first use.
    /// </summary>
    public int[] StationBonusScore;
    public GameObject EarthQuake;

    private SceneSetting _sceneSetting;
    private TrainMain _trainMain;
    private ChangeTexture _changeTexture;
    private ChangeSound _changeSoundBody;
    private ChangeSound _changeVoice;
    private AudioSource _horn;
    private bool _hornActive = false;
    private int _score;
    private SujiApp _scoreApp;
    private SujiApp _speedApp;
    /// <summary>
    /// Indexed by button id, 1 accelerate and 2 back; the pointer handlers ignore presses while the
    /// entry is false.
    /// </summary>
    private bool[] _buttonActive;
    private bool _quake;
    private float _quakeTime;
    private float _quakeLimitTime;
    /// <summary>
    /// Quake cycle stage: 0 waiting, 1 warning shown, 2 quake spawned, 3 cooling down before the
    /// clock resets.
    /// </summary>
    private int _quakeProcess;
    private AdMob _adMob;
    /// <summary>
    /// Stays true until ClickCameraChange is used; if still true at the result, the score gets the
    /// 20% sky bonus.
    /// </summary>
    private bool _noDriver;
    private int _skyCamId;

    /// <summary>
    /// Fixed order set in StartGameControl: 0 Control, 1 Message, 2 Result, 3 GameOver, 4 Display,
    /// 5 BonusBoard, 6 Start, 7 Ready; SetActiveCanvas takes these indices.
    /// </summary>
    private GameObject[] _canvas = new GameObject[8];
    private GameObject[] _trainSounds = new GameObject[4];
    /// <summary>
    /// 0 unused, 1 train camera, 2 ChukeiCameras if the scene has them, 3 game over, 4 ready, 5
    /// trace; ActiveOffObject skips the null entries.
    /// </summary>
    private GameObject[] _camera = new GameObject[6];
    /// <summary>
    /// Slots 1 and 2 are filled by SetSelectPoint; PointChange does nothing until both are set.
    /// </summary>
    private GameObject[] _pointGd = new GameObject[3];

    // Public
    public void StartGameControl(){
        
        // 初期設定
        Config.gameMode = 1;

        // Config初期化
        Config.accelate = false;
        Config.brake = false;
        Config.back = false;
        // Clears the per-run entry counters in Config so counts from earlier play do not carry
        // into this run.
        System.Array.Clear(Config.playerEnterCnt, 0, Config.playerEnterCnt.Length);
        System.Array.Clear(Config.comEnterCnt, 0, Config.comEnterCnt.Length);
        Config.SetInitData();
        
        // ステージ作成
        if (Config.stageId != 99 && StageObj.Length >= 1){
            for (var i = 0; i < StageObj.Length; i++){
                if (StageObj[i]){
                    if (StageObj[i].name == "Stage" + Config.stageId){
                        StageObj[i].SetActive(true);
                    }else{
                        StageObj[i].SetActive(false);
                    }
                }
            }
        }
        
        // 列車系
        _trainSounds = GameObject.FindWithTag("TrainRoot").GetComponent<TrainMain>().Sounds;
        _trainMain = GameObject.FindWithTag("TrainRoot").GetComponent<TrainMain>();
        _sceneSetting = GameObject.FindWithTag("SceneSetting").GetComponent<SceneSetting>();
        _changeTexture = GameObject.FindWithTag("Canvas").GetComponent<ChangeTexture>();
        // Slots of TrainMain.Sounds: 0 body sound, 1 announcement voice, 2 horn.
        _changeSoundBody = _trainSounds[0].GetComponent<ChangeSound>();
        _changeVoice = _trainSounds[1].GetComponent<ChangeSound>();
        _horn = _trainSounds[2].GetComponent<AudioSource>();
        _adMob = GameObject.Find("Ad").GetComponent<AdMob>();
        _score = 0;
        _buttonActive = new bool[3];

        // Canvas取得
        _canvas[0] = GameObject.FindWithTag("Canvas").transform.FindChild("Control").gameObject;
        _canvas[1] = GameObject.FindWithTag("Canvas").transform.FindChild("Message").gameObject;
        _canvas[2] = GameObject.FindWithTag("Canvas").transform.FindChild("Result").gameObject;
        _canvas[3] = GameObject.FindWithTag("Canvas").transform.FindChild("GameOver").gameObject;
        _canvas[4] = GameObject.FindWithTag("Canvas").transform.FindChild("Display").gameObject;
        _canvas[5] = GameObject.FindWithTag("Canvas").transform.FindChild("BonusBoard").gameObject;
        _canvas[6] = GameObject.FindWithTag("Canvas").transform.FindChild("Start").gameObject;
        _canvas[7] = GameObject.FindWithTag("Canvas").transform.FindChild("Ready").gameObject;
        _scoreApp = _canvas[4].transform.FindChild("Score").GetComponent<SujiApp>();
        _speedApp = _canvas[4].transform.FindChild("Speed").GetComponent<SujiApp>();
        
        // Camera取得
        _camera[1] = GameObject.FindWithTag("TrainRoot").GetComponent<TrainMain>().Camera;
        if (GameObject.FindWithTag("ChukeiCameras")){
            _camera[2] = GameObject.FindWithTag("ChukeiCameras").gameObject;
        }
        _camera[3] = GameObject.FindWithTag("TrainRoot").GetComponent<TrainMain>().CameraGameOver;
        _camera[4] = GameObject.FindWithTag("TrainRoot").GetComponent<TrainMain>().CameraReady;
        _camera[5] = GameObject.FindWithTag("TrainRoot").GetComponent<TrainMain>().CameraTrace;
        
        // Canvas設定
        for (var i = 1; i < _canvas.Length; i++){
            _canvas[i].SetActive(false);
        }
        // Camera設定
        ActiveOffObject(_camera);
        
        // メッセージ設定
        MesStatus = new bool[Messages.Length];
        for (var i = 0; i < Messages.Length; i++){
            MesStatus[i] = false;
        }
        
        // スタート位置取得
        StartTrainPosition = new Vector3[6];
        StartTrainAngle = new Vector3[6];
        StartJointPosition = new Vector3[5];
        StartJointAngle = new Vector3[5];
        
        // BonusScore
        StationBonusScore = new int[3];
        
        // 地震対応
        _quake = _sceneSetting.EarthQuake;
        _quakeTime = 0f;
        
        // Init
        InitSetting();
        
        // Start処理
        if (TestMode){
            ChangeGameMode(3);
            Config.stationStop = false;
            SetActiveCanvas(0,true);
            SetActiveCanvas(1,true);
            SetActiveCanvas(4,true);
        }else{
            Config.stationStop = true;
            // DoRetry sets Config.retry before reloading, so a retried stage skips the ready
            // sequence and waits in mode 2.
            if (!Config.retry){
                StartCoroutine(StartStep());
            }else{
                SetActiveCanvas(0,true);
                SetActiveCanvas(1,true);
                SetActiveCanvas(4,true);
                ChangeGameMode(2);
            }
        }
    }

    /// <summary>
    /// Shows the ready camera and Ready canvas with the stage best score for five seconds, while
    /// Update spins the camera. It then shows the Control, Message and Display canvases and moves
    /// to mode 2; driving starts only when StartAction runs.
    /// </summary>
    private IEnumerator StartStep(){
        // 準備パート
        _camera[4].gameObject.SetActive(true);
        
        // GUIアクティブ
        if (Config.stageId != 99){
            // Texture slot 19 gets texture 45 plus the stage id, e.g. stage 3 gives texture 48.
            _changeTexture.Change(19, 45 + Config.stageId);
        }
        _canvas[7].transform.FindChild("Ready/BestScore").GetComponent<SujiApp>().SujiSTS(Config.myBestScore[Config.stageId]);
        SetActiveCanvas(7,true);
             
        yield return new WaitForSeconds(5f);
                
       	//準備パートおわり
        _camera[4].gameObject.SetActive(false);
        SetActiveCanvas(7,false);
        
        SetActiveCanvas(0,true);
        SetActiveCanvas(1,true);
        SetActiveCanvas(4,true);
        ChangeGameMode(2);
    }
    

    /// <summary>
    /// Positions the ready camera, picks the sky camera, resets the score to StartScore and records
    /// the car and joint start poses. It also marks every car coupled in the GUI, flags the start
    /// and end stations and moves the train root to its start marker.
    /// </summary>
    private void InitSetting(){
        // 準備パートの演出作成
        _camera[4].transform.localPosition = new Vector3(
            GameObject.FindWithTag("TrainRoot").transform.FindChild("Train5").transform.localPosition.x + _sceneSetting.ReadyCamPos.x,
            GameObject.FindWithTag("TrainRoot").transform.FindChild("Train5").transform.localPosition.y + _sceneSetting.ReadyCamPos.y,
            GameObject.FindWithTag("TrainRoot").transform.FindChild("Train5").transform.localPosition.z + _sceneSetting.ReadyCamPos.z
        );
        _camera[4].transform.LookAt(GameObject.FindWithTag("TrainRoot").transform);

        // Skyボーナスを非表示
        _canvas[2].transform.FindChild("ScorePanel/SkyBonus").gameObject.SetActive(false);

        // カメラ処理
        if (_sceneSetting.TraceCamera){
            _skyCamId = 5;
            _camera[5].gameObject.SetActive(true);
            _camera[5].gameObject.SetActive(false);
        }else{
            _skyCamId = 2;
        }
        Config.cameraMode = _skyCamId;

        // No Driver
        _noDriver = true;        

        // 初期処理
        _speedApp.SujiSTS(0);
        _score = _sceneSetting.StartScore;
        _scoreApp.SujiSTS(_score);

        // 位置を保存しておく
        for (var i = 1; i <= 5; i++){
            StartTrainPosition[i] = GameObject.FindWithTag("TrainRoot").transform.FindChild("Train" + i).position;
            StartTrainAngle[i] = GameObject.FindWithTag("TrainRoot").transform.FindChild("Train" + i).eulerAngles;
            // Car 5 is the last, so only cars 1 to 4 have a joint to record.
            if (i <= 4){
                StartJointPosition[i] = GameObject.FindWithTag("TrainRoot").transform.FindChild("Joint" + i).position;
                StartJointAngle[i] = GameObject.FindWithTag("TrainRoot").transform.FindChild("Joint" + i).eulerAngles;
            }

            // 列車の連結情報
            // まずは全部連結してある状態
            if (i == 1){
                _changeTexture.Change(i + 8, 18);
            }else if (i <= 4){
                _changeTexture.Change(i + 8, 20);
            }else{
                _changeTexture.Change(i + 8, 22);
            }
        }

        //　出発駅を自分登録する
        _sceneSetting.StartStation.transform.FindChild("StationCheck").GetComponent<StationStatus>().StartStation = true;
        // The end station is optional, while the start station must be set or this throws.
        if (_sceneSetting.EndStation){
            // 終着駅を自分登録する
            _sceneSetting.EndStation.transform.FindChild("StationCheck").GetComponent<StationStatus>().EndStation = true;
        }

        // カメラ
        ActiveOffObject(_camera);
        if (Config.cameraMode == 1){
            _changeTexture.Change(2, 4);
            _camera[1].SetActive(true);
        }else{
            // Config.cameraMode was just set to the sky camera id, so this branch shows that
            // camera and the matching camera button texture.
            _changeTexture.Change(2, 5);    
            Config.cameraMode = _skyCamId;
            _camera[Config.cameraMode].SetActive(true);
        }

        // クラクション
        _hornActive = true;
        
        // 出発フラグ
        DepartureStat = 0;
        
        // TestModeじゃないとき、列車のスタート位置を設定する
        if (!TestMode && _sceneSetting.StartTrainPosition){
            GameObject.FindWithTag("TrainRoot").transform.position = _sceneSetting.StartTrainPosition.transform.position;
            GameObject.FindWithTag("TrainRoot").transform.rotation = _sceneSetting.StartTrainPosition.transform.rotation;
        }
    }

    /// <summary>
    /// Drains the score by one point per tick of at least 0.02 s, at most 50 points a second, by
    /// starting a fresh copy of itself each tick. The mode check at entry ends the chain once the
    /// game leaves driving, and it also ends at zero.
    /// </summary>
    private IEnumerator CountScore(){
        if (Config.gameMode <= 2){
            yield break;
        }

        yield return new WaitForSeconds(0.02f);
        if (_score > 0){
            _score--;
            _scoreApp.SujiSTS(_score);
            StartCoroutine(CountScore());
        }
    }

    private void ActiveOffObject(GameObject[] obj)
    {
        for (var i = 0; i < obj.Length; i++)
        {
            if (obj[i])
            {
                obj[i].SetActive(false);
            }
        }

    }

    private void Update(){
        // 準備画面
        if (Config.gameMode == 1){
            if (_camera[4].gameObject.activeInHierarchy){
                // Spins the ready camera around the world Y axis at ReadyCamSpeed degrees per
                // second.
                _camera[4].transform.Rotate(0f, _sceneSetting.ReadyCamSpeed * Time.deltaTime,0f,Space.World);
            }
            return;
        }
        
        // 列車が動いてるとき以外は何もしない
        if (Config.gameMode <= 2){
            return;
        }

        // 速度表示用
        _speedApp.SujiSTS(Mathf.FloorToInt(_trainMain.Speed));
        
        // スピードが0だったらバックを有効にする
        if (_trainMain.Speed <= 0.5){
            ActiveButton(1, true);
            ActiveButton(2, true);
        }

        // 地震の処理
        if (_quake){
            // E.g. a drawn limit of 60 gives the warning at 55 s, the quake at 60 s and a reset at
            // 80 s; the next frame sees 0 again and draws a new limit.
            if (_quakeTime == 0){
                _quakeProcess = 0;
                _quakeLimitTime = Random.Range(40f, 90f);
            }
            // One branch runs per frame and time only advances in the final else, so frames that
            // change stage add no time.
            if (_quakeProcess == 0 && _quakeTime >= _quakeLimitTime - 5f){
                _quakeProcess = 1;
                _changeTexture.Change(0,34);
                StartCoroutine(ShowMessageLimitTime(7, 3f));
            }else if (_quakeProcess == 1 && _quakeTime >= _quakeLimitTime){
                _quakeProcess = 2;
                Instantiate(EarthQuake);
            }else if(_quakeProcess == 2 && _quakeTime >= _quakeLimitTime + 20f){
                _quakeProcess = 3;
                _quakeTime = 0f;
            }else{
                _quakeTime += Time.deltaTime;
            }
        }
    }

    /// <summary>
    /// Id 1 is accelerate on GUI slot 3 (texture 7 on, 28 off), id 2 is back on slot 5 (11 on, 29
    /// off); other ids are ignored.
    /// </summary>
    public void ActiveButton(int butId, bool stat){
        if (butId == 1){
            if (stat){
                if (!_buttonActive[butId]){
                    _buttonActive[butId] = true;
                    _changeTexture.Change(3,7);
                }
            }else{
                if (_buttonActive[butId]){
                    _buttonActive[butId] = false;
                    _changeTexture.Change(3,28);
                }
            }
        }else if(butId == 2){
            if (stat){
                if (!_buttonActive[butId]){
                    _buttonActive[butId] = true;
                    _changeTexture.Change(5,11);
                }
            }else{
                if (_buttonActive[butId]){
                    _buttonActive[butId] = false;
                    _changeTexture.Change(5,29);
                }
            }
        }
    }
    
    /// <summary>
    /// Stops driving, hides Control and Display, has the train break its joints, and switches to
    /// the overhead camera. After five seconds it closes the banner and shows the game-over board.
    /// </summary>
    public IEnumerator AcitonGameOver(){
      	ChangeGameMode(2);
        SetActiveCanvas(0,false);
        SetActiveCanvas(4,false);
      	_trainMain.DestroyJointGameOver();
        ChangeGameOverCamera();
        yield return new WaitForSeconds(5f);
        _adMob.OnBannerClose();
        CheckShowMovie();
    }

    /// <summary>
    /// Spends one life without going below zero and saves it, then shows that many Life icons, e.g.
    /// crashCnt 3 becomes 2 with Life1 and Life2 on and Life3 and Life4 off. At zero only the Movie
    /// button is offered.
    /// </summary>
    private void CheckShowMovie(){
        if (Config.crashCnt >= 1){
            Config.crashCnt--;
        }
        UserData.SaveInt("CrashCnt", Config.crashCnt);
        for (var i = 1; i <= 4; i++){
            if (i <= Config.crashCnt){
                _canvas[3].transform.FindChild("Life" + i).gameObject.SetActive(true);
            }else{
                _canvas[3].transform.FindChild("Life" + i).gameObject.SetActive(false);
            }
        }
        
        if (Config.crashCnt == 0){
            // 評価リマインド
            RequestReview.remind();
            _canvas[3].transform.FindChild("Retry").gameObject.SetActive(false);
            _canvas[3].transform.FindChild("Menu").gameObject.SetActive(false);
            _canvas[3].transform.FindChild("Movie").gameObject.SetActive(true);
        }else{
            _canvas[3].transform.FindChild("Retry").gameObject.SetActive(true);
            _canvas[3].transform.FindChild("Menu").gameObject.SetActive(true);
            _canvas[3].transform.FindChild("Movie").gameObject.SetActive(false);
        }
        
        SetActiveCanvas(3, true);
    }

    /// <summary>
    /// Plays a rewarded ad through MyV4VC on the Ad object; the lives themselves are restored by
    /// RecoverLife, not here.
    /// </summary>
    public void OnClickMovie(){
        _adMob.GetComponent<MyV4VC>().PlayV4VCAd(_adMob.GetComponent<MyV4VC>().ZoneId, false, false);
    }

    private void ChangeGameOverCamera()
    {
        ActiveOffObject(_camera);
        var train1 = GameObject.FindWithTag("TrainRoot").transform.FindChild("Train1").gameObject;

        // Places the game-over camera 10 units along x and z and 50 units above Train1.
        _camera[3].transform.position = new Vector3(
            train1.transform.position.x + 10f,
            train1.transform.position.y + 50f,
            train1.transform.position.z + 10f
        );
        _camera[3].SetActive(true);
    }

    public void SetActiveCanvas(int canvasId, bool act){
        _canvas[canvasId].SetActive(act);
    }

    public IEnumerator AcitonResult(){

      
        ChangeGameMode(2);

        SetActiveCanvas(0,false);
        SetActiveCanvas(1,false);
        SetActiveCanvas(4,false);

        // 残ってる列車数/BonusX個
        _score = _score + _trainMain.EndTrainId * _sceneSetting.BonusTrainLeft;
       
        // No DriverだったらSkyBonusを表示する
        if (_noDriver){
            _score = Mathf.RoundToInt(_score * 1.2f);
            _canvas[2].transform.FindChild("ScorePanel/SkyBonus").gameObject.SetActive(true);
        }

        // リザルト計算
        if (_score > Config.myBestScore[Config.stageId]){
            Config.myBestScore[Config.stageId] = _score;
            UserData.SaveIntArray("BestScore", Config.myBestScore);
            _canvas[2].transform.FindChild("ScorePanel/Record").gameObject.SetActive(true);
        }

        //　リザルトボード取得
        var leftTrain = _canvas[2].transform.FindChild("ScorePanel/LeftTrain").GetComponent<SujiApp>();
        var totalScore = _canvas[2].transform.FindChild("ScorePanel/TotalScore").GetComponent<SujiApp>();
        var bonusTrain = _canvas[2].transform.FindChild("ScorePanel/BonusTrain").GetComponent<SujiApp>();

        leftTrain.SujiSTS(_trainMain.EndTrainId);
        totalScore.SujiSTS(_score);
        bonusTrain.SujiSTS(_sceneSetting.BonusTrainLeft);
        
        yield return new WaitForSeconds(1f);
        SetActiveCanvas(2,true);
    }
    
    /// <summary>
    /// Uses activeInHierarchy, so a message under an inactive parent counts as not showing.
    /// </summary>
    private bool CheckShowMessage(int mId){
        return Messages[mId].activeInHierarchy;
    }

    public void ResetMessage(){
        for (var i = 0; i < Messages.Length; i++){
            if (Messages[i]){
                if (MesStatus[i]){
                    Messages[i].SetActive(true);
                }else{
                    Messages[i].SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// Waits until message messNo is hidden, then shows it for time seconds; the quake warning uses
    /// message 7 for 3 s.
    /// </summary>
    public IEnumerator ShowMessageLimitTime(int messNo, float time){
        // メッセージは同時に表示しない
        while (CheckShowMessage(messNo)){
            yield return null;
        }
        
        Messages[messNo].SetActive(true);
        yield return new WaitForSeconds(time);
        Messages[messNo].SetActive(false);
    }

    /// <summary>
    /// Same wait-then-show cycle as ShowMessageLimitTime, fixed to message 5.
    /// </summary>
    public IEnumerator ShowMessageBox(float time,bool slow = false){
        // メッセージは同時に表示しない
        while (CheckShowMessage(5)){
            yield return null;
        }
       
        Messages[5].SetActive(true);
        yield return new WaitForSeconds(time);
        Messages[5].SetActive(false);
    }

    /// <summary>
    /// The pointer handlers act only in mode 3, and accelerate and back also need their
    /// ActiveButton flag. Textures go 6 and 7 for accelerate, 8 and 9 for brake, and 10 and 11 for
    /// back, pressed then released.
    /// </summary>
    public void PointerDownAccelate(){
        if (Config.gameMode != 3){
            return;
        }

        if (!_buttonActive[1]){
            return;
        }
        
        _changeTexture.Change(3,6);
        Config.accelate = true;
    }

    public void PointerUpAccelate(){
        if (Config.gameMode != 3){
            return;
        }
        
        if (!_buttonActive[1]){
            return;
        }
        
        _changeTexture.Change(3,7);
        Config.accelate = false;
    }

    public void PointerDownBrake(){
        if (Config.gameMode != 3){
            return;
        }
        
        _changeTexture.Change(4,8);
        Config.brake = true;
        // The brake sound plays only from speed 5 upward and loops until PointerUpBrake stops it.
        if (_trainMain.Speed >= 5f){
            PlayBodySound(0, true);
        }
    }

    public void PointerUpBrake(){
        if (Config.gameMode != 3){
            return;
        }
        
        _changeTexture.Change(4,9);
        StopBodySound();
        Config.brake = false;
    }

    public void PointerDownBack(){
        if (Config.gameMode != 3){
            return;
        }
        
        if (!_buttonActive[2]){
            return;
        }
        
        _changeTexture.Change(5,10);
        Config.back = true;
    }

    public void PointerUpBack(){
        if (Config.gameMode != 3){
            return;
        }
        
        if (!_buttonActive[2]){
            return;
        }
        
        _changeTexture.Change(5,11);
        Config.back = false;
    }

    public void PlayBodySound(int soundId, bool loop = false){
        _changeSoundBody.PlaySound(soundId, loop);
    }

    public void StopBodySound(){
        _changeSoundBody.StopSound();
    }
    
    public void PlayAnnounceVoice(int soundId){
        _changeVoice.PlaySound(soundId, false);
    }

    public void RetryMenu(){
        // Message 3 is shown through its flag so later ResetMessage calls keep it visible.
        MesStatus[3] = true;
        ResetMessage();
    }

    /// <summary>
    /// Sets the retry flag and reloads the active scene through the LoadingScene on this same
    /// object, whereas MoveMenu finds an object named LoadingScene.
    /// </summary>
    public void DoRetry(){
        Config.retry = true;
        _adMob.OnBannerClose();
        var active = SceneManager.GetActiveScene().name;
        GetComponent<LoadingScene>().LoadByName(active);
    }

    public void MoveMenu(){
        _adMob.OnBannerClose();
        GameObject.Find("LoadingScene").GetComponent<LoadingScene>().LoadByName("Menu");
    }
    
    /// <summary>
    /// Ignored during the three-second horn cooldown; while the departure prompt is open it also
    /// counts as departing.
    /// </summary>
    public void PlayHorn(){
        if (!_hornActive){
            return;
        }
        if (DepartureStat == 1){
            GoFromStation();
        }
        StartCoroutine(PlayHornLimitTime());
    }

    /// <summary>
    /// After 1 s shows the Start canvas and enters mode 3 before starting CountScore, which would
    /// end at once in a lower mode; the Start canvas hides 3 s later.
    /// </summary>
    public IEnumerator StartAction(){
        yield return new WaitForSeconds(1);
        SetActiveCanvas(6,true);
        ChangeGameMode(3);
        StartCoroutine(CountScore());
        yield return new WaitForSeconds(3);
        SetActiveCanvas(6,false);
    }

    /// <summary>
    /// Closes the departure prompt, switches the signal if one is set and adds bonus 2.
    /// </summary>
    private void GoFromStation(){
        DepartureStat = 0;

        if (SignalCheck){
            SignalCheck.GetComponent<SignalStatus>().ChangeSignal(ChangeColorId);
        }

        MesStatus[6] = false;
        ResetMessage();
        AddBonus(2);
    }

    /// <summary>
    /// Locks the horn for three seconds, with slot 6 showing texture 13 while locked and 12 after.
    /// </summary>
    public IEnumerator PlayHornLimitTime(){
        _hornActive = false;
        _changeTexture.Change(6,13);
        _horn.Play();
        yield return new WaitForSeconds(3);
        _changeTexture.Change(6,12);
        _hornActive = true;
    }

    public void ClickPointChange(int leftRight){
        PointChange(leftRight);
    }
    
    /// <summary>
    /// Point 1 shows GDpoint01, and any other value shows GDpoint02, with slots 7 and 8 updated to
    /// match.
    /// </summary>
    public void PointChange(int pointNo){
        if (!_pointGd[1] || !_pointGd[2]){
            return;
        }

        if (pointNo == 1){
            _pointGd[2].SetActive(false);
            _pointGd[1].SetActive(true);
            GameObject.FindWithTag("Canvas").GetComponent<ChangeTexture>().Change(7, 14);
            GameObject.FindWithTag("Canvas").GetComponent<ChangeTexture>().Change(8,17);
        }else{
            _pointGd[1].SetActive(false);
            _pointGd[2].SetActive(true);
            GameObject.FindWithTag("Canvas").GetComponent<ChangeTexture>().Change(7, 15);
            GameObject.FindWithTag("Canvas").GetComponent<ChangeTexture>().Change(8,16);
        }
        
        
    }
    
    /// <summary>
    /// Toggles between the train camera (1) and the sky camera (2 or 5); any use clears _noDriver
    /// and so forfeits the sky bonus.
    /// </summary>
    public void ClickCameraChange(){
        _noDriver = false;
        ActiveOffObject(_camera);
        if (Config.cameraMode == 1){
            _changeTexture.Change(2, 5);    
            Config.cameraMode = _skyCamId;
            _camera[Config.cameraMode].SetActive(true);
        }else{
            _changeTexture.Change(2, 4);
            _camera[1].SetActive(true);
            Config.cameraMode = 1;
        }
    }

    /// <summary>
    /// Cars up to lastTrainId keep coupled textures and the rest get uncoupled ones, e.g. 3 leaves
    /// cars 1 to 3 coupled, car 4 on 21 and car 5 on 23.
    /// </summary>
    public void ChangeTrainGui(int lastTrainId){
        for (var i = 1; i <= 5; i++){
            if (i == 1){
                if (i <= lastTrainId){
                    _changeTexture.Change(9, 18);
                }else{
                    _changeTexture.Change(i + 8, 19);
                }
            }else if (i <= 4){
                if (i <= lastTrainId){
                    _changeTexture.Change(i + 8, 20);
                }else{
                    _changeTexture.Change(i + 8, 21);
                }
            }else{
                if (i <= lastTrainId){
                    _changeTexture.Change(i + 8, 22);
                }else{
                    _changeTexture.Change(i + 8, 23);
                }
            }
        }
    }

    public void ChangeGameMode(int gameMode){
        Config.gameMode = gameMode;
    }

    /// <summary>
    /// Opens the departure prompt. In mode 3 it adds bonus 1 and leaves a three-second window in
    /// which PlayHorn departs early, then closes the prompt and switches the signal. In other modes
    /// the prompt and DepartureStat 1 stay set.
    /// </summary>
    public IEnumerator CheckDepartureHorn(){
        MesStatus[6] = true;
        ResetMessage();
        DepartureStat = 1;
        if (Config.gameMode == 3){
            AddBonus(1);
            yield return new WaitForSeconds(3);
            DepartureStat = 0;
            MesStatus[6] = false;
            ResetMessage();

            if (SignalCheck){
                SignalCheck.GetComponent<SignalStatus>().ChangeSignal(ChangeColorId);
            }
        }else{
            yield return null;
        }
    }

    /// <summary>
    /// E.g. BonusScore[2] of 500 is cached on first use, then 500 is added to the score and shown
    /// on the bonus board.
    /// </summary>
    private void AddBonus(int bonusId){
        if (StationBonusScore[bonusId] == 0){
            StationBonusScore[bonusId] = _sceneSetting.BonusScore[bonusId];
        }
        
        _score = _score + StationBonusScore[bonusId];
        // Turning the board off first makes the next SetActive(true) a fresh enable even when it
        // is already showing.
        if (_canvas[5].activeInHierarchy){
            _canvas[5].SetActive(false);
        }
        _canvas[5].transform.FindChild("BonusScore").GetComponent<SujiApp>().SujiSTS(StationBonusScore[bonusId]);
        _canvas[5].SetActive(true);
    }

    public void SetSelectPoint(GameObject selectPoint){
        // Takes the GDpoint01 and GDpoint02 children of the given junction.
        _pointGd[1] = selectPoint.transform.FindChild("GDpoint01").gameObject;
        _pointGd[2] = selectPoint.transform.FindChild("GDpoint02").gameObject;
    }

    /// <summary>
    /// Refills lives to crashMovieCnt and saves them, shows Life1 up to that count, and brings back
    /// Retry and Menu in place of Movie.
    /// </summary>
    public void RecoverLife(){
        Config.crashCnt = Config.crashMovieCnt;
        UserData.SaveInt("CrashCnt", Config.crashCnt);
        for (var i = 1; i <= Config.crashCnt; i++){
            _canvas[3].transform.FindChild("Life" + i).gameObject.SetActive(true);
        }
        _canvas[3].transform.FindChild("Retry").gameObject.SetActive(true);
        _canvas[3].transform.FindChild("Menu").gameObject.SetActive(true);
        _canvas[3].transform.FindChild("Movie").gameObject.SetActive(false);
    }

}
