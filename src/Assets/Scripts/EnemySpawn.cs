/*
 * Runs a wave loop: a countdown shown as text, then a coroutine that spawns a batch of enemies
 * half a second apart, and, once every Enemy-tagged object is gone, a larger next wave with the
 * countdown restarted.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class EnemySpawn : MonoBehaviour
{



    public float TimerValue = 30;

    public GameObject enemy;
    public Transform[] pointsTransforms;

    public TMP_Text TimerText;
    public Animator TextAnimator;
    public float timer;

    public int enemiesTotal;
    public int enemiesIncrement;

    public bool enemiesSpawned;



    // Start is called before the first frame update
    void Start()
    {
        enemiesTotal = 3;
        timer = TimerValue;
        enemiesSpawned = false;

    }

    // Update is called once per frame
    void Update()
    {
        timer -= Time.deltaTime;

        // Shown in rounded whole seconds, so 12.6 reads "13s"; the timer keeps falling below zero
        // while a wave is alive, so negative values can show.
        TimerText.text = string.Format("{0}s", Mathf.RoundToInt(timer));

        if (timer <= 0)
        {
            // enemiesSpawned stays false until the coroutine finishes, which keeps a wave still
            // being spawned from counting as cleared.
            if (enemiesSpawned == false && GameObject.FindWithTag("Enemy") == null)
            {
                StartCoroutine(EnemySpawnRoutine());
            }

            if (enemiesSpawned == true && GameObject.FindWithTag("Enemy") == null)
            {
                // With an increment of 2, waves grow 3, 5, 7.
                enemiesTotal = enemiesTotal + enemiesIncrement;

                TextAnimator.Play("Stage1");


                timer = TimerValue;
                enemiesSpawned = false;
            }
        }


        if(timer <= TimerValue / 1.5f)
        {
            TextAnimator.Play("Fade");
        }


      

    }



    public IEnumerator EnemySpawnRoutine()
    {


        for (int i = enemiesTotal; i > 0; i--)
        {
            Instantiate(enemy, pointsTransforms[Random.Range(1, pointsTransforms.Length)].position, Quaternion.identity);


            yield return new WaitForSeconds(0.5f);
        }

        enemiesSpawned = true;
    }
}
