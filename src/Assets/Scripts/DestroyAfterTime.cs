using UnityEngine;

/// <summary>
/// Removes its object after a delay.
/// </summary>
public class DestroyAfterTime : MonoBehaviour
{

    public float time;

    // Start is called before the first frame update
    void Start()
    {
        // The countdown starts at Start. A time of 0 still waits until the end of the current
        // frame.
        Destroy(gameObject, time);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
