using UnityEngine;
using System.Collections;

public class Virus : MonoBehaviour 
{
	public delegate void VirusDeathCallback(GameObject g);
	public event VirusDeathCallback OnVirusDead;

	[Header("Stats")]
	public float speed = 2f;
	public int health = 50;
	public int damagePerHit = 10; // damage which virus deals when reaches the end of the path
	
	[Header("GUI")]
	private Canvas canvas; // canvas which holds the healthbar
	public UnityEngine.UI.Slider healthBar;
	[Tooltip("Updates the position of the Healthbar")]
	public float healthbarUpdateFreq; // time [seconds] after which healthbar position will be updated
	public float healthBarHeight;
	public UnityEngine.UI.Image healthBarFill;
	public Color normalHealthBarColor;
	public Color infectColor; // color of healthbar when resistor infects viruses and they are taking increased amount of damage

	private PathFollower follower;
	private UnityEngine.RectTransform rect;
	private VirusSpawner vSpawner;
	/// <summary>
	/// Float, so fractional bonus damage adds up. health stays the base value before the wave
	/// bonus.
	/// </summary>
	private float _health;
	private float mSpeed;	
	private float bonusDamage;

    public int id;
    public int shield;
    public int moneyPerKill;
    public bool isDead, stunned;
    public Animator anim;

	void Start()
	{
		// set canvas
		canvas = GameManager.instance.canvas; // find right canvas in gamemanager object
		healthBar.gameObject.SetActive(false);
		rect = healthBar.GetComponent<RectTransform>();
		rect.SetParent(canvas.GetComponent<RectTransform>(), false);
		healthBar.minValue = 0;
		healthBar.maxValue = health;
		mSpeed = speed;
		_health = health;
		follower = GetComponent<PathFollower>();
		vSpawner = GameManager.instance.GetComponent<VirusSpawner>();
		// Each wave adds one hit point: base 50 at wave 3 gives 53.
		healthBar.maxValue = health + vSpawner.currentWave;
		_health = health + vSpawner.currentWave;
	}

	public void SetBonusDamage(float percent)
	{
		bonusDamage = percent;
	}

	public void SetSpeed(float percent)
	{
		mSpeed = speed * percent;
		follower.SetSpeed(mSpeed);
	}

	public void Stun(float stunDuration)
	{
		stunned = true;
		mSpeed = 0;		
		follower.SetSpeed(mSpeed);
		// RemoveStun restores the full base speed.
		Invoke("RemoveStun", stunDuration);
	}

	void RemoveStun()
	{
		stunned = false;
		mSpeed = speed;		
		follower.SetSpeed(mSpeed);
	}

	public Vector3 GetFuturePosition(float afterTime)
	{
		// Straight line along the current direction; a stunned virus at speed 0 returns its own
		// position.
		Vector3 futurePos = this.transform.position + follower.GetDirection() * mSpeed * afterTime;
		return futurePos;
	}

	public float GetSpeed()
	{
		return mSpeed;
	}

	// Called when viruses reach the end of the path while they are still alive
	public void ReachedDestination()
	{
        // set final demage percent
        int finalDamage = Mathf.RoundToInt ( damagePerHit * (_health / (health + vSpawner.currentWave)));
        // Damage scales with remaining health: damagePerHit 10 with 26 of 52 left deals 5.
        GameManager.instance.TakeDamage(finalDamage);

        // Leaves through VirusDeath directly, so no money, no OnVirusDead, no VirusKilled and no
        // trojans.
        KillByHDD();
	}

	/// <summary>
	/// Pooled viruses come back through SetActive(true), so every field from the last life is reset
	/// here. On the first enable Start has not yet run, so follower and vSpawner are null and Start
	/// sets the wave health.
	/// </summary>
	void OnEnable()
	{
		HideHealthbar();
		isDead = false;
		stunned = false;
		this.gameObject.collider.enabled = true;
		mSpeed = speed;
		SetBonusDamage(1f);
		healthBarFill.color = normalHealthBarColor;
		if (follower != null) {
			follower.SetSpeed (mSpeed);
		}
		if (vSpawner != null) {
			healthBar.maxValue = health + vSpawner.currentWave;
			_health = health + vSpawner.currentWave;
		} else {
			healthBar.maxValue = health;
			_health = health;
		}
	}

	public void ChangeHealthbarColor(bool infect)
	{
		healthBarFill.color = infect ? infectColor : normalHealthBarColor;
	}

	public void TakeDamage(int damage)
	{
		_health -= damage * bonusDamage;
		UpdateHealthbar();
		if (_health <= 0)
		{
			// VirusDeath sets isDead before its first yield, so only the first lethal hit pays
			// money and kills.
			if (!isDead)
			{
				GameManager.instance.AddMoney (moneyPerKill);				
				Kill();
			}
		}
	}

	void KillByHDD()
	{
		StartCoroutine("VirusDeath");
	}

	void Kill()
	{
		// A virus with id 4 splits into three of spawner index 1 and two of index 0 at its current
		// waypoint.
		if (id == 4)
		{
			vSpawner.SpawnTrojans(transform.position, follower);
		}
		StartCoroutine("VirusDeath");
		// Lets towers drop this virus from their queues.
		if (OnVirusDead != null)
		{
			OnVirusDead(this.gameObject);
		}
		GameManager.instance.VirusKilled();
	}

	/// <summary>
	/// The 0.5 s wait lets the death animation play. RemoveMe only pools the virus because isDead
	/// is already true.
	/// </summary>
	IEnumerator VirusDeath()
	{
		isDead = true;
		this.gameObject.collider.enabled = false;
		HideHealthbar();
		anim.SetTrigger("Dead");
		follower.SetSpeed(0);
		yield return new WaitForSeconds(0.5f);
		this.gameObject.SetActive(false);
		vSpawner.RemoveMe(this);
		follower.Reset();
	}

	void UpdateHealthbar()
	{
		healthBar.value = _health;		
	}
	
	public void ShowHealthbar()
	{
		// Also keeps a second Healthbar coroutine from starting.
		if(healthBar.gameObject.activeSelf) return; // already shown!
		
		healthBar.gameObject.SetActive(true);		
		UpdateHealthbar();
		rect.position = RectTransformUtility.WorldToScreenPoint(Camera.main, transform.position + Vector3.up * healthBarHeight); // set rectTransform to health bar
		StartCoroutine("Healthbar");
	}
	
	public void HideHealthbar()
	{
		healthBar.gameObject.SetActive(false);		
		UpdateHealthbar();
		StopCoroutine("Healthbar");
	}

	/// <summary>
	/// The bar moves only every healthbarUpdateFreq seconds and lags the virus in between.
	/// </summary>
	IEnumerator Healthbar()
	{
		while(true)
		{
            yield return new WaitForSeconds(healthbarUpdateFreq);
			rect.position = RectTransformUtility.WorldToScreenPoint(Camera.main, transform.position + Vector3.up * healthBarHeight); // update rect to the right position
		}
	}
}
