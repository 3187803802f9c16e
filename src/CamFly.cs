/*
 * Flies a camera from analog axes read through CameraScript: each UpdateCam call shifts it along
 * its local up axis for zoom, then turns it by yaw and pitch, then moves it along its own axes.
 * Pitch and Yaw hold the angles in degrees and are shared by the per-frame rotation, GetDirection
 * and SetDirection. Movement goes through the CharacterController when Collision is set and writes
 * the position directly otherwise.
 */
using UnityEngine;

public class CamFly : CameraScript {
	public double Pitch;
	public double Yaw;

	public float SpeedYawRotation = 0.1f;
	public float SpeedPitchRotation = 0.1f;

	public float ScrollFactor = 5f;
	
	public float FactorAccelerationLocal = 50.0f;
	public KeyCode HotkeyAccelerate = KeyCode.LeftShift;
	
	
	public bool Collision;
	public bool UseDynamicClipRange;

	private Vector2 clipRange = new Vector2(1f, 1000f);

	private CharacterController controller;
	
	public override void Awake() {
		base.Awake();
		this.controller = base.gameObject.GetComponent<CharacterController>();

	}

	public override void Start() {
		base.Start();
	}

	public void OnActivateCamera() {
	}
	
	public override Vector3 GetPosition() {
		return transform.position;
	}
	
	public override Vector3 GetDirection() {
		// Returns the stored angles rather than reading the transform: x is pitch, y is yaw, roll
		// is zero.
		return new Vector3((float) Pitch, (float) Yaw, 0.0f);
	}
	
	public override void SetPosition(Vector3 position) {
		transform.position = position;
	}
	
	public override void SetDirection(Vector3 rotation) {
		Yaw = rotation.y;
		Pitch = rotation.x;
		
		transform.localRotation = Quaternion.Euler(rotation); 
	}
	
	/// <summary>
	/// Rotation runs before movement, so the forward, right and up vectors used for movement
	/// already carry this frame's turn.
	/// </summary>
	protected override void UpdateCam() {
	
		UpdateZoom(0.001f);
		UpdateRotation();
		UpdatePosition(0.001f);
	}
	
	private void UpdatePosition(double factor) {
		float x = GetAnalogAxis(Axis.MOVE_X);
		float y = GetAnalogAxis(Axis.MOVE_Y);
		float z = GetAnalogAxis(Axis.MOVE_Z);
		
		// HotkeyAccelerate or the right shift key gives ten times speed.
		bool accelerating = Input.GetKey(HotkeyAccelerate) || Input.GetKey(KeyCode.RightShift);
		
		// Per unit of axis input the step is FactorAccelerationLocal times 0.001, 0.05 units at
		// the default 50, or 0.5 while accelerating.
		Vector3 movement = (transform.forward*z)*(FactorAccelerationLocal*(float) factor)*(accelerating?10:1);
		movement += transform.right*x*(FactorAccelerationLocal*(float) factor)*(accelerating?10:1);
		movement += transform.up*y*(FactorAccelerationLocal*(float) factor)*(accelerating?10:1);
		
		if(Collision)
		    controller.Move(movement);
        else
		    transform.position = transform.position + movement;
	}
	
	private void UpdateRotation() {
		float yaw = GetAnalogAxis(Axis.ROTATE_YAW);
		float pitch = GetAnalogAxis(Axis.ROTATE_PITCH);
		
		if(pitch != 0f || yaw != 0f) {
			Yaw += yaw*SpeedYawRotation*0.15f;
			// Defaults give 0.1 times 0.15, 0.015 degrees per unit of input; subtracting pitch
			// makes positive input tilt the view up.
			Pitch -= pitch*SpeedPitchRotation*0.15f;
			
			Quaternion rotation = Quaternion.Euler(new Vector3((float) Pitch, (float) Yaw, 0.0f));
		    transform.rotation = rotation;
		}
	}
	
	private void UpdateZoom(double factor) {
		float zoom = GetAnalogAxis(Axis.ZOOM);
		if(zoom != 0f) {
			// The factors multiply to ScrollFactor times 1000, so an axis value of 0.1 with
			// ScrollFactor 5 moves the camera 500 units down its local Y axis.
			transform.Translate(new Vector3(0f, (float) -(zoom*ScrollFactor*factor*1000000), 0f), Space.Self);
		}
	}
}
