/*
 * Drives the player wizard. FixedUpdate probes for ground below and obstacles ahead, then applies
 * the horizontal input stored by SetMovement. Update turns pause, the static move flags and the
 * keyboard into calls to SetMovement, Jump and Shoot. The static instance lets a Door register
 * itself as m_closestDoor for OpenDoor, and Awake creates the bullet pool that Shoot draws from.
 */
using UnityEngine;

public class WizardController : WizardBehaviour {

	public static WizardController instance = null;
	
	public float maxSpeed;
	public bool doubleJump;
	public float jumpForce;
	public GameObject projectile;
	public LayerMask groundLayers;
	public LayerMask doorLayers;
	public bool dead;

	[HideInInspector]
	public bool m_facingRight = true;

	private bool[] m_objectInFront = new bool[2];
	private Animator m_animatorController;
	private int m_animatorSpeedHash;
	private float m_horizontal = 0f;
	private bool m_grounded;
	private int m_jumps;

	public GameObject jumpSound;
	public GameObject shootSound;

	public float projectileOffset;
	/// <summary>
	/// When set, these flags override the keyboard axis in Update; if both are set, right wins
	/// because it is applied second.
	/// </summary>
	public static bool moveLeft;
	public static bool moveRight;

	void Awake() {
		
		instance = this;
		m_animatorController = animator;
		m_animatorSpeedHash = Animator.StringToHash("Speed");

		shootSound = GameObject.Find("Shoot");
		jumpSound = GameObject.Find("Jump");
		
		// Creating the pool for the wizard's bullets
		new Pool(projectile, 50);
	}
	
	void FixedUpdate() {

		// The wizard counts as grounded when a circle of radius 0.2 at the bottom edge of the
		// renderer bounds touches groundLayers.
		m_grounded = Physics2D.OverlapCircle(
			new Vector2(transform.position.x, transform.position.y - GetComponent<Renderer>().bounds.extents.y),
			0.2f,
			groundLayers);

		m_animatorController.SetBool("Jump", !m_grounded);

		if(m_facingRight)
		{
			// Two probes sit half an extent ahead, above and below the centre: bounds 1 wide and 2
			// tall give extents (0.5, 1), putting the probes at x+0.25 and y±0.5.
			m_objectInFront[0] = Physics2D.OverlapCircle(new Vector2(transform.position.x + GetComponent<Renderer>().bounds.extents.x / 2, transform.position.y - GetComponent<Renderer>().bounds.extents.y / 2),0.1f,groundLayers);
			m_objectInFront[1] = Physics2D.OverlapCircle(new Vector2(transform.position.x + GetComponent<Renderer>().bounds.extents.x / 2, transform.position.y + GetComponent<Renderer>().bounds.extents.y / 2),0.1f,groundLayers);
		}
		else
		{
			m_objectInFront[0] = Physics2D.OverlapCircle(new Vector2(transform.position.x - GetComponent<Renderer>().bounds.extents.x / 2, transform.position.y - GetComponent<Renderer>().bounds.extents.y / 2),0.1f,groundLayers);
			m_objectInFront[1] = Physics2D.OverlapCircle(new Vector2(transform.position.x - GetComponent<Renderer>().bounds.extents.x / 2, transform.position.y + GetComponent<Renderer>().bounds.extents.y / 2),0.1f,groundLayers);
		}

		// If either probe hits, the horizontal velocity is not rewritten and the run animation
		// speed drops to 0.
		if(!m_objectInFront[0] && !m_objectInFront[1] && !dead)
		{
			rigidbody2D.velocity = new Vector2(m_horizontal * maxSpeed, rigidbody2D.velocity.y);
			m_animatorController.SetFloat(m_animatorSpeedHash, Mathf.Abs(m_horizontal));
		}
		else
		{
			m_animatorController.SetFloat(m_animatorSpeedHash, 0);	
		}

		
		if(m_horizontal > 0 && !m_facingRight)
			Flip();
		else if(m_horizontal < 0 && m_facingRight)
			Flip();
		

	}

	[HideInInspector]
	public Door m_closestDoor;

	void Update() {

		
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			PixelData.paused = !PixelData.paused;
		}


		if(PixelData.paused || dead)
		{
			SetMovement(Vector2.zero);
			return;
		}

		
		// Reseting jumps if falling...
		if(m_grounded)
		{
			// The count resets only while the wizard is not rising, so the step right after a
			// jump, when the ground probe may still touch, keeps its count.
			if(rigidbody2D.velocity.y <= 0)
			{
				m_jumps = 0;
			}
		}

		if(moveLeft)
			SetMovement(new Vector2(-1f, 0));
		if(moveRight)
			SetMovement(new Vector2(1f, 0));

		
		if(!moveLeft && !moveRight)
			SetMovement(new Vector2(Input.GetAxis("Horizontal"), 0f));
		
		
		if(Input.GetKeyDown(KeyCode.W))
			Jump();
		
		
		if(Input.GetKeyDown(KeyCode.Space))
			Shoot();
		
	}
	
	public void SetMovement(Vector2 vector) {
		m_horizontal = vector.x;
	}
	
	public void Shoot() {

		
		if(PixelData.paused || dead)
			return;
		
		int direction = m_facingRight ? 1 : -1;
		
		
		if(!PixelData.muteAudio)
			shootSound.GetComponent<AudioSource>().Play();
		
		
		Vector3 wizardPosition = new Vector3(transform.position.x, transform.position.y - projectileOffset, transform.position.z);
		// Requests a pooled bullet by the prefab's name, half a unit toward the facing side and
		// projectileOffset below the wizard's centre.
		PoolManager.GetInstance(projectile.name, wizardPosition + Vector3.right * direction / 2);
		
	}
	
	public void OpenDoor() {			
		if(m_closestDoor != null) {
			m_closestDoor.Open();
			return;
		}
		
	}
	
	public void Jump() {

		
		if(PixelData.paused || dead)
			return;
		
		// A ground jump sets m_jumps to 1, so doubleJump allows one more jump in the air. Walking
		// off a ledge leaves m_jumps at 0, which allows two air jumps.
		if(m_grounded)
		{
			m_grounded = false;
			
			if(!PixelData.muteAudio)
				jumpSound.GetComponent<AudioSource>().Play();
			// Zeroing vertical velocity before AddForce gives each jump the same lift, whatever
			// the fall speed.
			rigidbody2D.velocity = new Vector2(rigidbody2D.velocity.x, 0);
			rigidbody2D.AddForce(new Vector2(0, jumpForce));
			m_jumps++;
		}
		else if(doubleJump && m_jumps < 2)
		{
			if(!PixelData.muteAudio)
				jumpSound.GetComponent<AudioSource>().Play();
			m_grounded = false;
			rigidbody2D.velocity = new Vector2(rigidbody2D.velocity.x, 0);
			rigidbody2D.AddForce(new Vector2(0, jumpForce));
			m_jumps++;
		}
		
	}
	
	void Flip() {
		m_facingRight = !m_facingRight;
		
		Vector3 scale = transform.localScale;
		scale.x *= -1;
		transform.localScale = scale;
	}
	
}
