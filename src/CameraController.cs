/*
 * Eases the camera each physics step toward a target transform plus an offset, and stops while the
 * wizard is dead. Start defaults the target to the wizard's transform, and SetTarget or
 * ResetTarget switch targets and restart the easing timer. Awake publishes this component through
 * the static Instance.
 */
using UnityEngine;

public class CameraController : WizardBehaviour {
	
	public Transform target;
	public Vector3 offset = new Vector3(0, 1.25f, 0);
	public float lerpTime = 1;
	public static CameraController Instance;

	
	public Camera cameraComponent {
		get {
			if(!m_camera) {
				m_camera = GetComponent<Camera>();
			}

			return m_camera;
		}
		set {
			m_camera = value;
		}
	}

	void Awake(){
		Instance = this;
	}

	
	void Start () {
		if(!target)
			target = WizardController.instance.transform;
	}
	
	
	void FixedUpdate () {
		if (WizardController.instance.dead) {
			return;
		}
		
		m_lerpTimer += Time.deltaTime;
		
		if(m_lerpTimer > 0f) {
			if(transform.position != target.position + offset) {
				// The blend factor grows with the timer. With lerpTime 1 and a 0.02 s step, after
				// 10 steps the timer is 0.2, so the factor is 0.2 * 0.05 = 0.01.
				transform.position = Vector2.Lerp(transform.position, target.position + offset, m_lerpTimer / lerpTime * (Time.deltaTime * 2.5f));
			}
			else {
				// Reaching the exact target spot resets the timer, so the next move starts slowly
				// again.
				m_lerpTimer = 0f;
			}
		}
	}

	public void SetTarget (Transform t) {
		target = t;
		m_lerpTimer = 0;
	}

	public void ResetTarget () {
		target = WizardController.instance.transform;
		m_lerpTimer = 0;
	}

	void OnApplicationQuit () {
		PixelData.Save();
	}
	
	
	void RoundPosition () {
		Vector3 position = transform.position;
		position.x = Mathf.Round(position.x * 100) / 100;
		position.y = Mathf.Round(position.y * 100) / 100;
		position.z = Mathf.Round(position.z * 100) / 100;
		transform.position = position;
	}

	Camera m_camera;
	float m_lerpTimer;
}
