using UnityEngine;
using UnityEngine.SceneManagement;


/// <summary>
/// Loads numbered level scenes.
/// </summary>
public class Levels : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void LevelOpener(int number)
    {
        // For example, 2 loads "Level2". That scene must be in the build settings.
        SceneManager.LoadScene("Level" + number.ToString());
    }
}
