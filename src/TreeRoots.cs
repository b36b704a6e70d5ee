/*
 * Deals 1 damage to a Player-tagged collider staying in this trigger, at most once per second: a
 * hit sets attacked, and Update counts time until it passes 1 second and then clears it.
 */
using UnityEngine;

public class TreeRoots : MonoBehaviour 
{
    bool attacked;
    float timer;

    void Update()
    {
        if(attacked)
        {
            timer += Time.deltaTime;
        }

        // The timer runs only while attacked is set, so the lockout counts from each hit.
        if(timer > 1)
        {
            attacked = false;
            timer = 0;
        }
    }

    void OnTriggerStay2D(Collider2D other)
    {
        if(other.CompareTag("Player") && !attacked)
        {
            other.GetComponent<WizardLife>().ApplyDamage(1);

            attacked = true;
        }
    }
}
