/*
 * Makes an enemy chase the object named Puzzler on a NavMesh, die once its health reaches zero,
 * and end the game through the tagged MainManager when it touches the Puzzler.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

using UnityEngine.AI;

public class EnemySCR : MonoBehaviour
{


    public bool isAliveandCanSee;

    /// <summary>
    /// One point of health, so a single bullet hit from BulletSCR is lethal.
    /// </summary>
    int health = 1;
    public NavMeshAgent enemyNavmesh;
    public GameObject DeathParticles;
    public GameObject manager;
    public GameManagerScript managerScript;

    // Start is called before the first frame update
    void Start()
    {
        isAliveandCanSee = true;
        enemyNavmesh = GetComponent<NavMeshAgent>();
        manager = GameObject.FindWithTag("MainManager");
        managerScript = manager.GetComponent<GameManagerScript>();
    }

    // Update is called once per frame
    void Update()
    {
        // Death is handled here on the frame after EnemyDamage lowers health, not inside
        // EnemyDamage itself.
        if (health <= 0)
        {
            EnemyKilled();
        }

        if(isAliveandCanSee == true)
        {
            // The Puzzler is looked up by name every frame; when none exists, no new destination
            // is set.
            if(GameObject.Find("Puzzler") != null) { enemyNavmesh.SetDestination(GameObject.Find("Puzzler").transform.position); }
        }
    }



    public void EnemyDamage(int damage)
    {
        health = health - damage;
    }

    public void EnemyKilled()
    {
        isAliveandCanSee = false;
        enemyNavmesh.isStopped = true;
        Instantiate(DeathParticles, transform.position, Quaternion.identity);
        Destroy(gameObject);
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Puzzler")
        {
            PlayerKilled();
        }
    }

    public void PlayerKilled()
    {
        managerScript.GameOver("An enemy got your Puzzler");
    }
}
