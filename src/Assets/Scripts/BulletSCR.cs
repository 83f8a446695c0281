/*
 * Moves a bullet forward along its own up axis at 20 units per second while spinning its sprite
 * child, and removes it on its first qualifying trigger contact.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class BulletSCR : MonoBehaviour
{
    public GameObject sprite;
    public GameObject impactParticles;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        transform.Translate(0, 20 * Time.deltaTime, 0);
        sprite.transform.Rotate(0, 0, 100 * Time.deltaTime);
    }

    private void OnTriggerEnter(Collider other)
    {
        // Enemy hits deal 1 damage through EnemySCR and remove the bullet without spawning
        // particles.
        if(other.gameObject.tag == "Enemy")
        {
            other.gameObject.GetComponent<EnemySCR>().EnemyDamage(1);
            Destroy(gameObject);
        }

        if (other.gameObject.tag == "Static" || other.gameObject.tag == "Puzzler")
        {
            Instantiate(impactParticles, transform.position, Quaternion.identity);
            Destroy(gameObject);
        }
    }
}
