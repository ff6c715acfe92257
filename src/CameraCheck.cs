/*
 * Chooses which camera ChukeiCam shows as a train passes two colliders, numbered 1 and 2. Each
 * entry records its order and raises a count of colliders still inside, and the first entry fixes
 * the direction mode. On each exit, the mode, the entry order and the collider leaving choose
 * CamId or the previous camera. The state resets once both colliders have left.
 */
using UnityEngine;

public class CameraCheck : MonoBehaviour
{
	public GameObject	PointSet;
	public int			CamId;
	private ChukeiCam	_chuCam;
	private int			_preCamId;
	/// <summary>
	/// Index 0 is unused. Entering 1 then 2 gives [1]=1 and [2]=2, and an exit clears its slot to
	/// 0.
	/// </summary>
	private int[]		_passStatus = new int[3];
	private int			_frontRearMode;
	private int			_passCnt;
	
	void Start ()
	{
		_chuCam = PointSet.GetComponent<ChukeiCam>();
		if (CamId == 1)
		{
			// Camera 1 has no CamId - 1, so ChukeiCam supplies its predecessor.
			_preCamId = _chuCam.GetPreCamId(CamId);
		}
		else
		{
			_preCamId = CamId - 1;
		}
		for (int i = 0; i < _passStatus.Length; i++)
		{
			_passStatus[i] = 0;
		}
		_frontRearMode = 0;
		_passCnt = 0;
	}

	public void judgeCameraEntry(int colFrontRear, int trainFrontRear)
	{
		_passCnt++;
		if (_frontRearMode == 0)
		{
			_frontRearMode = trainFrontRear;
		}
		_passStatus[colFrontRear] = _passCnt;
	}

	public void judgeCameraExit(int colFrontRear, int trainFrontRear)
	{
		if (_frontRearMode == 1)
		{	// 順方向モード
			if (_passStatus[1] == 1 && _passStatus[2] == 2)
			{	// 順方向通過
				if(colFrontRear == 1)
				{	//カメラ素通過
					_chuCam.ChengeCam(CamId);
				}
				else if(colFrontRear == 2)
				{	//2両前との切り替わり確定
					_chuCam.ChengeCam(_preCamId);
				}
			}
			else if (_passStatus[1] == 2 && _passStatus[2] == 1)
			{	// 逆方向通過
				if(colFrontRear == 1)
				{	//1両前との切り替わり確定
					_chuCam.ChengeCam(CamId);	
				}
				else if(colFrontRear == 2)
				{	//カメラ素通過
					_chuCam.ChengeCam(_preCamId);				
				}
			}
		}
		else if (_frontRearMode == 2)
		{	// 逆方向モード
			if (_passStatus[1] == 2 && _passStatus[2] == 1)
			{	// 順方向通過
				if(colFrontRear == 2)
				{	//カメラ素通過
					_chuCam.ChengeCam(_preCamId);						
				}
				else if(colFrontRear == 1)
				{	//1両前との切り替わり確定
					_chuCam.ChengeCam(CamId);	
				}
			}
			else if (_passStatus[1] == 1 && _passStatus[2] == 2)
			{	// 逆方向通過
				if(colFrontRear == 2)
				{	//2両前との切り替わり確定
					_chuCam.ChengeCam(_preCamId);
				}
				else if(colFrontRear == 1)
				{	//カメラ素通過
					_chuCam.ChengeCam(CamId);
				}
			}
		}

		_passCnt--;
		if (_passCnt == 0)
		{
			_frontRearMode = 0;
		}
		_passStatus[colFrontRear] = 0;
	}
}
