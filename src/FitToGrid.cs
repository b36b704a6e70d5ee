using UnityEngine;

[ExecuteInEditMode]
public class FitToGrid : WizardBehaviour
{
    // Use this for initialization
    void Start()
    {
        // Disabled as soon as play starts, so snapping happens only in the editor.
        this.enabled = false;
    }

    // Update is called once per frame
    void Update()
    {
        Vector3 pos = transform.position;
        // Snaps to a half-unit grid, so 1.3 becomes 1.5 and 1.2 becomes 1.0.
        pos.x = Mathf.Round(pos.x * 2f) / 2f;
        pos.y = Mathf.Round(pos.y * 2f) / 2f;
        pos.z = Mathf.Round(pos.z * 2f) / 2f;
        transform.position = pos;
    }
}
