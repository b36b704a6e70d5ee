/*
 * Shows a splash image whose alpha rises 0.01 per frame after the first second. Once any level
 * load has finished, it waits endDelay seconds and then loads the destination scene.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class SplashScreenHandler : WizardBehaviour
{
    public Image image;
    public float endDelay;

    public string destination;

    private IEnumerator Start()
    {
        while (Application.isLoadingLevel)
        {
            yield return null;
        }
        yield return new WaitForSeconds(endDelay);
        Application.LoadLevel(destination);
    }

    private void Update()
    {
        if (image.color.a < 1f && Time.time > 1.0f)
        {
            image.color = new Color(1f, 1f, 1f, image.color.a + 0.01f);
        }
    }
}
