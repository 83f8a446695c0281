using UnityEngine;

/// <summary>
/// Deactivates its own object on request.
/// </summary>
public class PanelScript : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void Disable()
    {
        // Only another object can turn this back on, since an inactive object runs no Update.
        gameObject.SetActive(false);
    }
}
