/*
 * Runs the player ship. FixedUpdate zeroes rigidbody velocity, turns the ship from input axes and
 * moves it by m_Speed along its local right axis. Update handles camera sway, engine volume,
 * health regeneration, the ultra-speed boost with its recharge image, and timed firing while the
 * shooting flag set by Shoot and cleared by EndShoot is on. Each enabled weapon flag fires on the
 * same tick. Collisions route damage through TakeDamage, which refreshes the health bar and shows
 * the fail screen at zero.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;
using UnityStandardAssets.Cameras;

[System.Serializable]

public class Player3D : MonoBehaviour
{
	public bool Hand;

	public bool saveSpots;

	public bool UltraSpeed;
	public Image Ultraspeed;

	public int MaxHealth;
	public int Damage;
	public float TimerBetweenShoot;
	/// <summary>
	/// Seconds left of strong camera sway while Hand is set; reset to 2 when it runs out.
	/// </summary>
	public float TimerCam = 2f;
	/// <summary>
	/// Seconds of boost remaining once UltraSpeed is set.
	/// </summary>
	public float TimerSpeed = 3f;
	/// <summary>
	/// Seconds until the next regeneration tick.
	/// </summary>
	public float TimerRegHp = 3f;
	public float MaxSpeed;
	public float distanceScatter;
	public float Engine;
	public float SpeedTurn; // скорость поворота
	public int RegenerationHp; // регенерация HP

	public int m_Health;
	public int m_Damage;
	private float m_TimerBetweenShoot;
	private float TimerBetween;
	public float m_Speed;

	/// <summary>
	/// Sign applied to pitch input: +1 or -1, chosen in Awake from the GameController inverse
	/// setting.
	/// </summary>
	public int invers = 1;
	public bool isBurn;

	public float horAxis;
	public float vertAxis;

	private float onTheScatter = 100f; // на этом растоянии будет наш разброс при стрельбе

	public bool Laser = true;

	public GameObject spacefrigate;

	private Rigidbody rb;
	private Transform shipModel;
	public GameObject afterBurner;
	[SerializeField]
	private Thruster thruster;


	public Transform ShootSpawn;
	public Transform ShootSpawn1;
	public Transform ShootSpawn2;
	public GameObject explosion;
	public GameObject impactEffect;
	public GameObject muzzleEffect;

	private RaycastHit hit;

	public GameObject BurnInAtmosphere;

	private GameObject uiController;
	public UiController UIController;
	/// <summary>
	/// Recharge seconds left; a boost may start only when this is at or below zero.
	/// </summary>
	public float TimerUltraSpeed;
	/// <summary>
	/// Counts from 0 to 17 to fill the recharge image.
	/// </summary>
	public float TimerUltraSpeedFill = 0;
	//------------------------------------
	public AudioClip BuRn;
	//------------------------------------
	public bool Trigger9;

	private AudioSource Audio;

	public bool machinegun;
	public bool supermachinegun;

	public GameObject bullet;

	private SgtWrappedStarfield starfield;

	public bool shooting;

	void Awake()
	{
		UIController = FindObjectOfType<UiController>();
		rb = GetComponent<Rigidbody>();
		// The model is the second child, so the ship object needs at least two children.
		shipModel = transform.GetChild(1);
		uiController = GameObject.FindGameObjectWithTag("UICONTROL");
		m_Health = MaxHealth;
		// Both shot timers start at 0.2 whatever the inspector holds.
		m_TimerBetweenShoot = TimerBetweenShoot = 0.2f;
		m_Damage = Damage;

		Audio = GetComponent<AudioSource>();

		starfield = FindObjectOfType<SgtWrappedStarfield>();
		Audio.volume = 0;

		// Reads the static GameController instance, which must already be assigned when this Awake
		// runs.
		if (GameController.gameController.inverse)
		{
			invers = 1;
		}
		else invers = -1;

	}

	

	/// <summary>
	/// Stores 0 under the MainMenu preference key when the application quits.
	/// </summary>
	private void OnApplicationQuit()
	{
		PlayerPrefs.SetInt("MainMenu", 0);
	}

	public void SetActiveBurnInAtmosphere(bool _isActive)
	{ 
		BurnInAtmosphere.SetActive(_isActive);
	}

	void Update()
	{
		// During a shake, sway is fixed at 5/4/4 for TimerCam seconds. Afterwards all three follow
		// m_Speed/30, so a speed of 30 gives 1.
		if (Hand)
		{
			Camera.main.GetComponent<HandHeldCam>().m_SwaySpeed = 5f;
			Camera.main.GetComponent<HandHeldCam>().m_BaseSwayAmount = 4f;
			Camera.main.GetComponent<HandHeldCam>().m_TrackingSwayAmount = 4f;
			TimerCam -= Time.deltaTime;
			if (TimerCam < 0)
			{
				TimerCam = 2;
				Camera.main.GetComponent<HandHeldCam>().m_SwaySpeed = m_Speed / 30;
				Camera.main.GetComponent<HandHeldCam>().m_BaseSwayAmount = m_Speed / 30;
				Camera.main.GetComponent<HandHeldCam>().m_TrackingSwayAmount = m_Speed / 30;
				Hand = false;
			}
		}
		else
		{
			Camera.main.GetComponent<HandHeldCam>().m_SwaySpeed = m_Speed / 30;
			Camera.main.GetComponent<HandHeldCam>().m_BaseSwayAmount = m_Speed / 30;
			Camera.main.GetComponent<HandHeldCam>().m_TrackingSwayAmount = m_Speed / 30;
		}

		// A speed of 20 gives full volume 1; any time scale other than 1, such as a pause at 0,
		// mutes the engine.
		if (Time.timeScale == 1)
		{
			Audio.volume = m_Speed / 20;
		}
		else Audio.volume = 0;
		// жизнь
		if (m_Health < MaxHealth)
		{
			TimerRegHp -= Time.deltaTime;

			if (TimerRegHp < 0)
			{
				m_Health += RegenerationHp;
				UiController.UIInstance.UpdateHealthBar(MaxHealth, m_Health);
				TimerRegHp = 3f;
			}
		}
		else
		{
			m_Health = MaxHealth;
			UiController.UIInstance.UpdateHealthBar(MaxHealth, m_Health);
		}

		// ультраускоритель

		if (UltraSpeed)
		{
			// While boosting, speed is pinned to 35 with stars stretched for about 3 seconds. When
			// TimerSpeed reaches zero, the boost ends, the 17 second recharge starts and
			// TimerSpeed resets to 3.
			Ultraspeed.fillAmount = 0;
			TimerSpeed -= Time.deltaTime; // таймер ультрарскорителя
			if (TimerSpeed < 3 && TimerSpeed > 0 && TimerUltraSpeed <= 0)
			{
				m_Speed = 35; // переменная скорости
				starfield.StretchToObservers = true;
				starfield.StretchScale = 1;
			}
			else
			{
				TimerUltraSpeed = 17f; // время перезарядки
				TimerUltraSpeedFill = 0;
				TimerSpeed = 3; // таймер ультрарскорителя = нужному времени
				UltraSpeed = false;
			}
		}
		else
		{
			// Both counters run 17 seconds, so the half-transparent image fills in step with the
			// recharge; after 8.5 s it is half full. When the recharge ends, the image shows full
			// at full alpha.
			TimerUltraSpeed -= Time.deltaTime;
			if (TimerUltraSpeed > 0)
			{
				Ultraspeed.fillAmount = 0;
			}
			else
			{
				Ultraspeed.fillAmount = 1;
			}
			if (TimerUltraSpeedFill < 17f && Ultraspeed.fillAmount <= 0) // картинка таймера 
			{
				Ultraspeed.color = new Color(Ultraspeed.color.r, Ultraspeed.color.g, Ultraspeed.color.b, 0.3f);
				TimerUltraSpeedFill += Time.deltaTime;
				Ultraspeed.fillAmount = (TimerUltraSpeedFill / 17f);
			}
			else Ultraspeed.color = new Color(Ultraspeed.color.r, Ultraspeed.color.g, Ultraspeed.color.b, 1f);
			// After a boost, the stretch fades by 1/3 per second and switches off below 0.1, about
			// 2.7 s from 1.
			if (starfield.StretchToObservers)
			{
				starfield.StretchScale -= Time.deltaTime / 3;
				if (starfield.StretchScale < 0.1)
				{
					starfield.StretchToObservers = false;
				}
			}
		}

		// стрельба
		// Key-down lasts one rendered frame, so it is read here and not in the physics step.
		if (Input.GetKeyDown(KeyCode.E))
		{
			Shoot();
		}
		if (shooting)
		{
			// Each weapon resets the interval itself: the laser to 0.5 s, the guns to 0.2 s. If
			// several weapons are on, the last one checked sets the value.
			TimerBetweenShoot -= Time.deltaTime;
			if (TimerBetweenShoot < 0)
			{
				

				if (Laser)
				{
					TimerBetweenShoot = 0.5f;

					GameObject _impactEffect1, _muzzleEffect1;
					// Spread half-angle is atan(distanceScatter / 100); a distanceScatter of 5
					// gives about 2.9 degrees.
					float radAngle = Mathf.Atan2(distanceScatter, onTheScatter);
					float degAngle = radAngle * Mathf.Rad2Deg;
					// One random roll about the barrel axis and one random yaw about its up axis
					// tilt the ray; the same rotations orient the impact and muzzle effects.
					Quaternion rotateY = Quaternion.AngleAxis(Random.Range(-degAngle, degAngle), ShootSpawn.forward);
					Quaternion rotateX = Quaternion.AngleAxis(Random.Range(-degAngle, degAngle), ShootSpawn.up);
					// The laser is hitscan to 100 units. It damages Enemy3D or EnemyPogonya by
					// tag; any other hit only shows the impact.
					if (Physics.Raycast(ShootSpawn.position, rotateY * rotateX * ShootSpawn.forward, out hit, 100))
					{

						_impactEffect1 = Instantiate(impactEffect, hit.point,
							hit.transform.rotation * rotateY * rotateX);
						if (hit.collider.tag == "enemy")
						{
							hit.collider.GetComponent<Enemy3D>().TakeDamage(Damage);
						}
						if (hit.collider.tag == "EnemyPogonya")
						{
							hit.collider.GetComponent<EnemyPogonya>().TakeDamage(Damage);
						}

						Destroy(_impactEffect1, 1f);

					}
					_muzzleEffect1 = Instantiate(muzzleEffect, ShootSpawn.position, shipModel.rotation * rotateY * rotateX);
					// Parented to the spawn point so the flash moves with the ship; both effects
					// are removed after 1 s.
					_muzzleEffect1.transform.SetParent(ShootSpawn.transform);
					Destroy(_muzzleEffect1, 1f);
				}
				if (machinegun)
				{
					float radAngle = Mathf.Atan2(distanceScatter, onTheScatter);
					float degAngle = radAngle * Mathf.Rad2Deg;
					Quaternion rotateY1 = Quaternion.AngleAxis(Random.Range(-degAngle, degAngle), ShootSpawn.forward);
					Quaternion rotateX1 = Quaternion.AngleAxis(Random.Range(-degAngle, degAngle), ShootSpawn.up);
					GameObject _bullet = Instantiate(bullet, ShootSpawn.position, ShootSpawn.transform.rotation * rotateY1 * rotateX1);
					// Bullet speed is 15 plus ship speed, for example 35 at a ship speed of 20;
					// each bullet is removed after 2 s.
					_bullet.GetComponent<bullet>().speed = 15 + m_Speed;
					_bullet.GetComponent<bullet>().Damage = Damage;
					Destroy(_bullet, 2f);
					TimerBetweenShoot = 0.2f;
				}

				// Fires two bullets, one from each side spawn, each with its own random spread.
				if (supermachinegun)
				{
					float radAngle = Mathf.Atan2(distanceScatter, onTheScatter);
					float degAngle = radAngle * Mathf.Rad2Deg;
					Quaternion rotateY1 = Quaternion.AngleAxis(Random.Range(-degAngle, degAngle), ShootSpawn1.forward);
					Quaternion rotateX1 = Quaternion.AngleAxis(Random.Range(-degAngle, degAngle), ShootSpawn1.up);
					Quaternion rotateY2 = Quaternion.AngleAxis(Random.Range(-degAngle, degAngle), ShootSpawn2.forward);
					Quaternion rotateX2 = Quaternion.AngleAxis(Random.Range(-degAngle, degAngle), ShootSpawn2.up);
					GameObject _bullet1 = Instantiate(bullet, ShootSpawn1.position, ShootSpawn1.transform.rotation * rotateY1 * rotateX1);
					GameObject _bullet2 = Instantiate(bullet, ShootSpawn2.position, ShootSpawn2.transform.rotation * rotateY2 * rotateX2);
					_bullet1.GetComponent<bullet>().speed = 15 + m_Speed;
					_bullet2.GetComponent<bullet>().speed = 15 + m_Speed;
					_bullet1.GetComponent<bullet>().Damage = Damage;
					_bullet2.GetComponent<bullet>().Damage = Damage;
					Destroy(_bullet2, 2f);
					Destroy(_bullet1, 2f);
					TimerBetweenShoot = 0.2f;
				}
			}
		}
	}

	void FixedUpdate()
	{
		// Clearing both velocities each step stops collision or applied-force velocity from
		// carrying over; motion comes only from the transform calls below.
		rb.angularVelocity = Vector3.zero;
		rb.velocity = Vector3.zero;

		horAxis = CrossPlatformInputManager.GetAxis("Horizontal");
		vertAxis = CrossPlatformInputManager.GetAxis("Vertical");

		// Below 0.9 the axis is cubed for finer control, so 0.5 gives 0.125; from 0.9 upward it is
		// linear. Pitch turns at up to 50+SpeedTurn degrees per second about local z.
		if (Mathf.Abs(vertAxis) < 0.9f)
		{
			rb.transform.Rotate(Vector3.forward * -Mathf.Pow(vertAxis, 3) * invers * Time.fixedDeltaTime * (50+SpeedTurn));
		}
		else
		{
			rb.transform.Rotate(Vector3.forward * -vertAxis * invers * Time.fixedDeltaTime * (50 + SpeedTurn));
		}

		if (Mathf.Abs(horAxis) < 0.9f)
		{
			// Yaw turns at up to 40+SpeedTurn degrees per second about local y.
			rb.transform.Rotate(Vector3.up * Mathf.Pow(horAxis, 3) * Time.fixedDeltaTime * (40 + SpeedTurn));
		}
		else
		{
			rb.transform.Rotate(Vector3.up * horAxis * Time.fixedDeltaTime * (40 + SpeedTurn));
		}

		// Banks the model by up to 20 degrees from its 270 degree rest angle as horizontal input
		// grows, eased over time.
		shipModel.localRotation = Quaternion.Slerp(shipModel.localRotation, Quaternion.Euler(270f + -horAxis * 20, 0f, 0f), Time.fixedDeltaTime * 3f);
		// Spawn points are eased back to 90 degrees of yaw each step; the aim ray below overrides
		// them with LookAt.
		ShootSpawn.localRotation = Quaternion.Slerp(ShootSpawn.localRotation, Quaternion.Euler(0f, 90f, 0f), Time.fixedDeltaTime * 30);
		ShootSpawn1.localRotation = Quaternion.Slerp(ShootSpawn1.localRotation, Quaternion.Euler(0f, 90f, 0f), Time.fixedDeltaTime * 30);
		ShootSpawn2.localRotation = Quaternion.Slerp(ShootSpawn2.localRotation, Quaternion.Euler(0f, 90f, 0f), Time.fixedDeltaTime * 30);
		// смещение на башни
		Ray ray = Camera.main.ScreenPointToRay(new Vector3((Screen.width / 2), (Screen.height / 2) - 20));
		// The ray starts 20 pixels below screen center. An enemy or EnemyPogonya hit within 100
		// units makes all three spawns look at the hit point.
		if (Physics.Raycast(ray, out hit, 100))
		{
			// слежка за координатами луча
			if (hit.collider.tag == ("EnemyPogonya"))
			{
				ShootSpawn1.LookAt(hit.point);
				ShootSpawn2.LookAt(hit.point);
				ShootSpawn.LookAt(hit.point);
			}
            else if (hit.collider.tag == ("enemy"))
            {
				ShootSpawn1.LookAt(hit.point);
				ShootSpawn2.LookAt(hit.point);
				ShootSpawn.LookAt(hit.point);
			}
		}

		// With the engine on, speed rises by 2*Engine per second. Above MaxSpeed the net change is
		// 2*Engine-13, so Engine 4 gives -5 and speed hovers near MaxSpeed; an Engine of 6.5 or
		// more keeps it rising.
		if (isBurn)
		{
			m_Speed += Time.fixedDeltaTime * 2 * Engine;

			if (m_Speed > MaxSpeed)
			{
				m_Speed -= Time.fixedDeltaTime * 13;
			}
		}
		else
		{
			// With the engine off, speed decays by 10 per second; dropping below 0 sets it to 1,
			// so the ship keeps creeping.
			m_Speed -= Time.fixedDeltaTime * 10;

			if (m_Speed < 0)
			{
				m_Speed = 1;
			}
		}
		// The ship's travel direction is its local +X axis.
		rb.transform.Translate(Vector3.right * Time.fixedDeltaTime * m_Speed);

		// Flame lifetime follows speed, for example 0.2 s at a speed of 20.
		afterBurner.GetComponent<ParticleSystem>().startLifetime = m_Speed / 100;
	}

	public void ChangeSpeed(Slider speedSlider) // назначение скорости управлетя
	{
		// A slider value of 100 gives a MaxSpeed of 20; a value of 0 turns the engine off and
		// mutes it.
		MaxSpeed = speedSlider.value / 5;
		isBurn = true;

		if (speedSlider.value == 0)
		{
			isBurn = false;
			Audio.volume = 0;
		}
	}

	void OnTriggerEnter(Collider other)
	{
		if (other.tag == "Astronaut")
		{
			// Pickups are handed to static level controllers. Only the SaveLevelController
			// reference is cleared again on trigger exit.
			SaveLevelController.SaveController.Austronaut = other.gameObject;
			SaveLevelController.SaveController.TakeAustronaut();
		}

		if (other.tag == "Bocks")
		{
			LevelControllerGold.LevelSaveController.Austronaut = other.gameObject;
			LevelControllerGold.LevelSaveController.TakeAustronaut();
		}

		if (other.tag == "saveSpots")
		{
			saveSpots = true;
		}

		if (other.tag ==  "triger9") 
		{
			// Starts a 1 second camera shake and raises the Trigger9 flag.
			TimerCam = 1;
			Hand = true;
			Trigger9 = true ;
		}

	}
	void OnTriggerExit(Collider other)
	{
		if (other.tag == "Astronaut")
		{
			SaveLevelController.SaveController.Austronaut = null;
		}
	}
	private void OnCollisionEnter(Collision other)
	{
		// A planet hit hides the model and calls Die at once, whatever the health.
		if (other.gameObject.tag == "planet")
		{
			Instantiate(explosion, transform.position, Quaternion.identity);
			shipModel.gameObject.SetActive(false);
			Die();
		}

		if (other.gameObject.tag == "asteroid")
		{
			// TakeDamage below resets TimerCam to 0.5, so this shake lasts 0.5 s, not 2.
			TimerCam = 2;
			Hand = true;
			Instantiate(explosion, transform.position, Quaternion.identity);
			TakeDamage(50);
			Destroy(other.gameObject);
		}
	}
	/// <summary>
	/// Firing then repeats each interval until EndShoot. The first shot waits for whatever is left
	/// of TimerBetweenShoot.
	/// </summary>
	public void Shoot() // сама стрельба
	{
		shooting = true;
	}

	public void EndShoot()
	{
		shooting = false;
	}

	public void ultraspeed()
	{
		// A boost only starts once the recharge timer has run out.
		if (TimerUltraSpeed <= 0)
		{
			UltraSpeed = true;
		}

	}

	public void TakeDamage(int _damage)
	{
		// Every hit starts a 0.5 s shake and refreshes the health bar; at zero or below the fail
		// screen is shown.
		TimerCam = 0.5f;
		Hand = true;
		m_Health -= _damage;
		uiController.GetComponent<UiController>().UpdateHealthBar(MaxHealth, m_Health);
		if (m_Health <= 0)
		{
			UIController.failCanvas();
			Die();
		}
	}

	/// <summary>
	/// Shows the fail screen and leaves the ship object in the scene.
	/// </summary>
	private void Die()
	{
		UIController.failCanvas();

	}
}
