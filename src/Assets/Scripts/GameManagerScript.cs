/*
 * Keeps the score, shows it and the high score stored in PlayerPrefs under "HighScore", and
 * handles ending and reloading the game. GameOver is the shared exit used by enemies and the
 * Escape key; it hides the player, shows the game-over UI with the quoted message, and saves a
 * higher score.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.SceneManagement;

public class GameManagerScript : MonoBehaviour
{

    public static int DefaultProgressiveEnemySpawnValue;

    public int score;

    public TMP_Text scoreText;
    public TMP_Text HscoreText;

    public GameObject player;
    public GameObject loseParticles;

    public GameObject gameoverUI;

    void Start()
    {
        DefaultProgressiveEnemySpawnValue = 3;
        player = GameObject.Find("Player");
        gameoverUI.SetActive(false);
    }

    void Update()
    {
        // The activeInHierarchy check stops Escape from calling GameOver again after the player
        // has been hidden.
        if (Input.GetKeyDown(KeyCode.Escape) && player.activeInHierarchy == true)
        {
            GameOver("Quitting already? But, you would've been awesome! :(");
        }

        scoreText.text = string.Format("{0}", score);
        HscoreText.text = string.Format("HighScore: {0}", PlayerPrefs.GetInt("HighScore", 0));

        if(Input.GetKey(KeyCode.LeftControl) && Input.GetKey(KeyCode.H))
        {
            PlayerPrefs.SetInt("HighScore", 0);
        }
    }

    public void GameOver(string message )
    {
        player.SetActive(false);
        gameoverUI.SetActive(true);
        gameoverUI.GetComponent<GameOverUIActivate>().GameOverUIActivatorFunction("\"" + message + "\"");
        // Strictly greater, so a score of 10 against a stored 10 leaves the record unchanged.
        if (score > PlayerPrefs.GetInt("HighScore", 0))
        {
            PlayerPrefs.SetInt("HighScore", score);
        }
    }

    public void Restart()
    {
        StartCoroutine(RestartRoutine());
    }

    public IEnumerator RestartRoutine()
    {
        // WaitForSeconds uses scaled time, so this delay stretches if Time.timeScale is lowered.
        yield return new WaitForSeconds(1);

        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }

    public void MenuReturn()
    {
        SceneManager.LoadScene("Menu");
    }

    public void Score(int amount)
    {
        score += amount;
    }




}
