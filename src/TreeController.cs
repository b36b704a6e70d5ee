using UnityEngine;
using System.Collections;

/// <summary>
/// Boss that every 2 * ATTACK_INTERVAL seconds moves its roots under the player for ATTACK_INTERVAL
/// seconds and, when the player is near, spawns bats and fires a volley.
/// </summary>
public class TreeController : EnemyController
{
    const float ATTACK_INTERVAL = 3;

    public GameObject roots;
    public GameObject bat;
    public Transform projectileInstancePoint;
    public GameObject projectile;
    public Transform batSpwan;
    public Transform batSpwan2;
    public Transform batSpwan3;

    float timer;
    bool attacking;


    void Update()
    {
        Debug.Log(attacking);
        timer += Time.deltaTime;

        // One attack when the timer passes ATTACK_INTERVAL; the roots stay up until it passes twice
        // that, when the timer resets.
        if (timer > ATTACK_INTERVAL && !attacking)
        {
            Attack();

            attacking = true;
            
        }
        else if (timer > ATTACK_INTERVAL * 2)
        {
            timer = 0;
            attacking = false;
        }

        roots.SetActive(attacking);
    }

    void Attack()
    {
        // Roots keep the tree's height but take the player's x, so they rise directly under the
        // player.
        Vector3 temp = transform.position;
        temp.x = WizardController.instance.transform.position.x;
        roots.transform.position = temp;

        // Bats and projectiles only appear within 10 units; the roots still move at any range.
        if (Vector2.Distance(WizardController.instance.transform.position, transform.position) < 10 )
        {
            Instantiate(bat, batSpwan.position, Quaternion.identity);
            Instantiate(bat, batSpwan2.position, Quaternion.identity);



            StartCoroutine("Fire");
        }
    }
    /// <summary>
    /// Fires three projectiles half a second apart, each aimed at the player's side at the moment
    /// it spawns.
    /// </summary>
    IEnumerator Fire()
    {
        GameObject tmpProj = Instantiate(projectile, projectileInstancePoint.position, Quaternion.identity) as GameObject;
        // Clamping the x offset to -1..1 mostly gives just a sign, but within one unit it scales
        // speed down, e.g. an offset of 0.3 gives 30% speed and 0 stops the projectile.
        tmpProj.GetComponent<EnemyProjectile>().speed *= Mathf.Clamp(WizardController.instance.transform.position.x - transform.position.x, -1, 1);
        yield return new WaitForSeconds(0.5f);

        GameObject tmpProj2 = Instantiate(projectile, projectileInstancePoint.position, Quaternion.identity) as GameObject;
        tmpProj2.GetComponent<EnemyProjectile>().speed *= Mathf.Clamp(WizardController.instance.transform.position.x - transform.position.x, -1, 1);
        yield return new WaitForSeconds(0.5f);

        GameObject tmpProj3 = Instantiate(projectile, projectileInstancePoint.position, Quaternion.identity) as GameObject;
        tmpProj3.GetComponent<EnemyProjectile>().speed *= Mathf.Clamp(WizardController.instance.transform.position.x - transform.position.x, -1, 1);
        yield return new WaitForSeconds(0.5f);

        yield break;
    }
}
