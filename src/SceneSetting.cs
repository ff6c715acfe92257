/*
 * Holds per-stage tuning set in the scene; on Start it caps the frame rate at 60 and calls
 * StartGameControl on the tagged GameController, which reads these values.
 */
using UnityEngine;

public class SceneSetting : MonoBehaviour {
    public int StartScore;
    public int BonusTrainLeft;

    public GameObject StartStation;
    public GameObject EndStation;
    public bool EarthQuake;
    public float ReadyCamSpeed;
    public Vector3 ReadyCamPos;

    public GameObject StartTrainPosition;
    public int[] BonusScore;
    public bool TraceCamera;
	// Use this for initialization
	void Start () {
	    Application.targetFrameRate = 60;
	    GameObject.FindWithTag("GameController").GetComponent<GameController>().StartGameControl();
	}
}
