/*
 * Follows target at the horizontal distance and height the camera had at Start, with a fixed
 * pitch.
 */
using UnityEngine;

public class TraceCamera : MonoBehaviour {
	float		distance;
	public GameObject	target;
	float		cameraHeight;
	float		yRotate;
	public float followSpeed = 5;
	public int	cameraAngle = 20;

	// Use this for initialization
	void Start () {
		//ターゲット位置からカメラ位置までの2D水平位置
		distance = Vector3.Distance(
			new Vector3(target.transform.position.x, 0.0f, target.transform.position.z),
			new Vector3(transform.position.x, 0.0f, transform.position.z));

		//ターゲット位置からカメラまでの高さを計算する
		cameraHeight = transform.position.y - target.transform.position.y;
	}
	
	// Update is called once per frame
	void LateUpdate () {
		Vector3 toCameraPos = new Vector3(transform.position.x, target.transform.position.y, transform.position.z);

		// followPos lies past the camera on the line away from the target, so MoveTowards from the
		// target stops exactly distance away on that line.
		Vector3 followPos = toCameraPos + Vector3.Normalize(toCameraPos - target.transform.position) * distance;

		Vector3 nextPos = Vector3.MoveTowards(target.transform.position, followPos, distance);

		// Each frame closes Time.deltaTime * followSpeed of the gap, about 8% at 60 fps with speed
		// 5; height is added afterwards so it stays fixed.
		transform.position = Vector3.Lerp(toCameraPos, nextPos, Time.deltaTime * followSpeed) + new Vector3(0, cameraHeight, 0);
		Vector3 angles = Quaternion.LookRotation(target.transform.position - transform.position).eulerAngles;
		// Only yaw comes from the look direction; pitch is forced to cameraAngle and roll to 0.
		angles.x = cameraAngle;
		angles.z = 0;
		transform.rotation = Quaternion.Euler(angles);
	}
}
