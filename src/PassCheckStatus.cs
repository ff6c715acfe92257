/*
 * Labels a collider's role, which the junction triggers read to choose their response.
 */
using UnityEngine;

public class PassCheckStatus : MonoBehaviour {

	public Config.PassCheckType PassCheckType;
}
