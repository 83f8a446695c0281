/*
 * Shows the game-over panel and receives the message text that GameManagerScript.GameOver passes
 * in after activating this object.
 */
using TMPro;
using UnityEngine;

public class GameOverUIActivate : MonoBehaviour
{

    public TMP_Text gameOverMessage;


    public GameObject PanelGameOver;


    void Start()
    {
        PanelGameOver.SetActive(true);
    }

    // Update is called once per frame
    void Update()
    {

    }


    public void GameOverUIActivatorFunction(string message)
    {
        gameOverMessage.text = message;
    }
}
