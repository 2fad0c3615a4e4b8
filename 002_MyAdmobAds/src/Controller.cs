using UnityEngine;
using UnityEngine.SocialPlatforms;

/// <summary>
/// Moves the craft along its route and offsets the model within set bounds from player input.
/// </summary>
public class Controller : MonoBehaviour
{
	public float MinPosX = -50f;
	public float MaxPosXx = 50f;
	public float controllerSpeed;
	public float chopperSpeed;
	public float rotorSpeed;
	public float chopperSwayAmount;
	public float chopperSwaySpeed;
	public float maximumSway;
	public GameObject chopperModel;
	public GameObject ChopperSwayModel;
	public Vector3 controllerMoveDirection;
	public Vector3 cmd;
	public Vector3 RotorRotateAxis;
	public Transform[] rotors;
	private float horizontalMove;
	private float verticalMove;
	private float posX;
	private float posY;
	private float posZ;
	private Vector3 clampedPos;
	public GameObject Cam1;
	public GameObject Cam2;
	public GameObject OutChopperMesh;
	private int MyCamera;
	public bool IsFinish = true;

	public void switchCamera()
	{
		// Only one camera is active at a time, and the outer mesh is hidden while Cam2 is in use.
		if (MyCamera == 0) {
			Cam1.SetActive (false);
			OutChopperMesh.SetActive (false);
			Cam2.SetActive (true);
			MyCamera = 1;
		} else if (MyCamera == 1)
		{
			Cam2.SetActive (false);
			OutChopperMesh.SetActive (true);
			Cam1.SetActive (true);
			MyCamera = 0;
		}
	}

	public void MoveVertical()
	{
		// This zeroes both axes, so it acts as a stop rather than a vertical move.
		verticalMove = 0f;
		horizontalMove = 0f;
	}
	public void MoveHorizontal(Vector2 value)
	{
		// Input is ignored once the flight has finished.
		if (!IsFinish) {
			verticalMove = value.y;
			horizontalMove = value.x;
		}
	}

	private void FixedUpdate()
	{
		//Rotaion Of Rotor
		foreach (Transform rotor in rotors)
		{
			rotor.Rotate(RotorRotateAxis * Time.deltaTime);
		}
        
		//Controller Forward Move
		if (!IsFinish) {
			// Forward travel stops when IsFinish is set, and the weapons are disabled every step
			// from then on.
			transform.Translate (controllerMoveDirection * controllerSpeed * Time.deltaTime, Space.Self);
		} else {
			gameObject.GetComponent<WeaponController> ().enabled = false;
		}

		//ChopperMove
		cmd = new Vector3 (horizontalMove, cmd.y, verticalMove);
		chopperModel.transform.Translate(cmd * chopperSpeed * Time.deltaTime,Space.Self);
		clampedPos = chopperModel.transform.localPosition;
		posX = clampedPos.x;
		posY = clampedPos.y;
		posZ = clampedPos.z;
		// The model's local offset is held within MinPosX to MaxPosXx sideways and between -10 and
		// 60 on z.
		posX = Mathf.Clamp(posX, MinPosX, MaxPosXx);
		posZ = Mathf.Clamp(posZ, -10f, 60f);
		clampedPos = new Vector3(posX,posY,posZ);
		chopperModel.transform.localPosition = clampedPos;

		//Chopper Sway
		float swayPosZ = horizontalMove;
		// Forward input is scaled down 20 times for pitch, so 1 gives 0.05 before the clamp.
		float swayPosX = verticalMove/20f;
		swayPosZ = Mathf.Clamp(swayPosZ, -maximumSway, maximumSway);
		swayPosX = Mathf.Clamp(swayPosX, -maximumSway, maximumSway);
		Quaternion targetRoatation = Quaternion.Euler(swayPosX * chopperSwayAmount, 0f, -swayPosZ  *  chopperSwayAmount);
		ChopperSwayModel.transform.localRotation = Quaternion.Slerp(ChopperSwayModel.transform.localRotation,
			targetRoatation, chopperSwaySpeed * Time.deltaTime);
	}
	
}
