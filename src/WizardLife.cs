/*
 * Tracks the wizard's health and handles hits, death and respawn. A hit lowers health, knocks the
 * wizard back and blocks further hits for hitCooldown seconds. When Update sees health at or below
 * zero, it calls Die once; Die plays effects, reports the death, halves time and starts Respawn,
 * which restores time, health and position.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class WizardLife : WizardBehaviour
{
    public int health;
    [Range(0f, 2f)]
    public float hitCooldown = 1f;
    [Range(0f, 1f)]
    public float respawnDelay = 1f;
    public bool receivedDamage, dead;
    public GameObject particlesPrefab;
    public GameObject laugh1, laugh2, laugh3, hurt;

    WizardController m_wizardController;
    Animator m_animatorController;
    int m_animatorDeathHash, m_animatorHitHash;
    float m_lastHitT;
    int m_startHealth;

    /// <summary>
    /// Sound sources are found by scene object name, so objects named Laugh1, Laugh2, Laugh3 and
    /// Hurt must exist in the scene.
    /// </summary>
    void Awake()
    {
        laugh1 = GameObject.Find("Laugh1");
        laugh2 = GameObject.Find("Laugh2");
        laugh3 = GameObject.Find("Laugh3");
        hurt = GameObject.Find("Hurt");
    }

    // Use this for initialization
    void Start()
    {
        // The health value set in the inspector is the amount restored on each respawn.
        m_startHealth = health;
        m_wizardController = GetComponent<WizardController>();
        m_animatorController = GetComponent<Animator>();
        m_animatorDeathHash = Animator.StringToHash("Death");
        m_animatorHitHash = Animator.StringToHash("Hit");
        Dictionary<string, string> startParams = new Dictionary<string, string>();
        startParams.Add("levelname", Application.loadedLevelName);
        startParams.Add("wizardused", PixelData.selectedWizard.ToString());
        startParams.Add("coins", PixelData.coins.ToString());
        Spil.trackEvent("levelstart", startParams);
    }
	
	// Update is called once per frame
	void Update ()
    {
        // The dead flag makes this fire only once per death; returning early skips that frame's
        // health sync.
        if (health <= 0 && !dead)
        {
            Die();
            return;
        }
        PixelData.wizardHealth = health;
        m_animatorController.SetBool("Death", dead);
        // With hitCooldown 1, a hit at time 5.0 blocks damage until the first Update after time
        // 6.0.
        if (receivedDamage && Time.time - m_lastHitT > hitCooldown) receivedDamage = false;
	}

    public void ApplyDamage()
    {
        // Only this overload ignores damage while paused; the int overload does not check for
        // pause.
        if (!PixelData.paused) ApplyDamage(1);
    }

    public void ApplyDamage(int damage)
    {
        if (receivedDamage) return;
        m_lastHitT = Time.time;
        health -= damage;
        receivedDamage = true;
        GetHit();
    }

    #region Life

    void GetHit()
    {
        m_animatorController.SetTrigger(m_animatorHitHash);
        // Knockback opposes the sign of the x scale: with scale x 1, the force is -300 in x, and
        // its y is the current vertical speed plus 200.
        rigidbody2D.AddForce(new Vector2(transform.localScale.x * -300f, rigidbody2D.velocity.y + 200f));
        if (!PixelData.muteAudio)
        {
            hurt.GetComponent<AudioSource>().Play();
        }
    }
    public void Die()
    {
        dead = m_wizardController.dead = true;
        m_animatorController.SetTrigger(m_animatorDeathHash);
        int ran = UnityEngine.Random.Range(0, 3);
        if (!PixelData.muteAudio)
        {
            switch (ran)
            {
                case 0:
                    laugh1.GetComponent<AudioSource>().Play();
                    break;
                case 1:
                    laugh2.GetComponent<AudioSource>().Play();
                    break;
                case 2:
                    laugh3.GetComponent<AudioSource>().Play();
                    break;
            }
        }
        // Non-paying users see an interstitial only when the death count is a multiple of 15 above
        // 15, such as 30. Respawn increments deaths later, so this death is not yet counted.
        if (PixelData.deaths % 15 == 0 && PixelData.deaths > 15 && PlayerPrefs.GetInt("payingUser", 0) == 0)
        {
            ChartboostSDK.Chartboost.showInterstitial(ChartboostSDK.CBLocation.GameOver);
        }
        Dictionary<string, string> deathParams = new Dictionary<string, string>();
        deathParams.Add("levelname", Application.loadedLevelName);
        deathParams.Add("wizardused", PixelData.selectedWizard.ToString());
        deathParams.Add("coins", PixelData.coins.ToString());
        Spil.trackEvent("playerdeath", deathParams);

        // WaitForSeconds uses scaled time, so at 0.5 a respawnDelay of 1 lasts about two real
        // seconds.
        Time.timeScale = 0.5f;
        GameObject ps = (GameObject)Instantiate(particlesPrefab, transform.position, Quaternion.identity);
        Destroy(ps, ps.GetComponent<ParticleSystem>().duration);
        StartCoroutine(Respawn());
        if (Application.loadedLevelName.Contains("RandomCircusLevel"))
        {
            CircusLevelController.ChallangeFailed();
        }
    }
    IEnumerator Respawn()
    {
        yield return new WaitForSeconds(respawnDelay);
        Time.timeScale = 1f;
        m_animatorController.SetBool("Death", false);
        // Requires a scene object named Checkpoint.
        transform.position = GameObject.Find("Checkpoint").transform.position;
        dead = m_wizardController.dead = false;
        PixelData.deaths++;
        health = m_startHealth;
        PixelData.Save();
    }

    #endregion
}
