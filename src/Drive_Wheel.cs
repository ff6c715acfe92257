/*
 * Puts the wheel on layer 8, stops collisions between layer 0 and layer 8, and applies a constant
 * torque about the local X axis every physics step.
 */
using UnityEngine;

public class Drive_Wheel : MonoBehaviour
{	
	Rigidbody This_RigidBody;	// 車輪本体
	float Target_Torque = 0.0f;	// 目標トルク
	float Current_Torque = 0.0f;	// 現在の出力トルク

    public bool Drive_Flag = true;

    //最大出力トルク
    public float Max_Torque = 3800.0f;

	//最大加速度
	public float Accelerate_Rate = 2200.0f;
	
	//最大減速度
	public float Brake_Drag = 15.0f;

    //自動減速
    public float Idle_Drag = 0.1f;
	
	void Start ()
	{
		This_RigidBody = GetComponent<Rigidbody>();
		
		// Raises the spin limit above Unity's default so the constant torque can keep speeding up
		// the wheel.
		This_RigidBody.maxAngularVelocity = 150.0f;

        This_RigidBody.angularDrag = Idle_Drag;

        
        //マイレイヤーの設定
		gameObject.layer       = 8;

        // Rayで判定する対象レイヤーだけ衝突判定を行う
        Physics.IgnoreLayerCollision(0, 8, true);
        Physics.IgnoreLayerCollision(8, 8, false);



    }

	
	void FixedUpdate ()
	{
	            GetComponent<Rigidbody>().AddRelativeTorque(18150000.0f, 0, 0);
    }
}
