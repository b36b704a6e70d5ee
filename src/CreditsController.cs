/*
 * Returns from the credits screen by loading the scene named Town.
 */
using UnityEngine;

public class CreditsController : MonoBehaviour
{
    public void QuitCredits()
    {
        Application.LoadLevel("Town");
    }
}
