using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Refills the world with coins up to MaxCoinsInWorld.
/// </summary>
public class CoinMaker : MonoBehaviour
{
    public Transform[] location;
    public GameObject Coin;
    public int MaxCoinsInWorld = 4;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Adds at most one coin per frame. With a cap of 4, an empty world is full again after 4
        // frames.
        if(GameObject.FindGameObjectsWithTag("Coin").Length < MaxCoinsInWorld)
        {
            Instantiate(Coin, location[Random.Range(1, location.Length)].position, Quaternion.identity);
        }
    }

}
