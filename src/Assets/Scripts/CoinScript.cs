using UnityEngine;

/// <summary>
/// Bobs the object up and down about its parent's origin.
/// </summary>
public class CoinScript : MonoBehaviour
{

    /// <summary>
    /// This is public so each coin can start at a different phase.
    /// </summary>
    public float sinPosition;

    float frequency = 1.5f;
    float amp = 0.3f;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        sinPosition += Time.deltaTime;
        // This overwrites the whole local position, so x and z are held at 0 relative to the
        // parent.
        transform.localPosition = UpDownMovement(sinPosition);
    }


    public Vector3 UpDownMovement(float position)
    {
        
        Vector3 temp = Vector3.zero;
        // With a frequency of 1.5 the period is 2π/1.5 ≈ 4.19 seconds, and the height swings
        // between -0.3 and +0.3.
        temp.y = Mathf.Sin(position * frequency) * amp;

        return temp;
    }
}
