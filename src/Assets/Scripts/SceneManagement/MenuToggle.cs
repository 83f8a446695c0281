/*
 * Toggles the menu panels, Menu, LevelSelector and Tutorial, with a sound on every change, and
 * maps Escape to stepping back from Tutorial to Menu and from LevelSelector to Tutorial.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MenuToggle : MonoBehaviour
{

    public GameObject Menu, LevelSelector, Tutorial;
    public AudioSource windowChangeAudio;

    private void Start()
    {
        Menu.SetActive(true);
        LevelSelector.SetActive(false);
        Tutorial.SetActive(false);
    }

    private void Update()
    {
        // The else-if keeps one Escape press to a single transition.
        if (Input.GetKeyDown(KeyCode.Escape) && Tutorial.activeInHierarchy == true)
        {
            MenuEnable();
        }
        else if(Input.GetKeyDown(KeyCode.Escape) && LevelSelector.activeInHierarchy == true)
        {
            TutorialEnable();
        }
    }


    /// <summary>
    /// LevelSelector is left as it is here, and LvLSelectorEnable leaves Menu unchanged.
    /// </summary>
    public void MenuEnable()
    {
        Menu.SetActive(true);
        Tutorial.SetActive(false);
        PlaySound();
    }

    public void LvLSelectorEnable()
    {
        Tutorial.SetActive(false);
        LevelSelector.SetActive(true);
        PlaySound();
    }

    public void TutorialEnable()
    {
        Menu.SetActive(false);
        LevelSelector.SetActive(false);
        Tutorial.SetActive(true);
        PlaySound();
    }


    public void PlaySound()
    {
        // The sound source is looked up by name on each call, with pitch randomized between 0.7
        // and 1.2.
        windowChangeAudio = GameObject.Find("WindowShiftSound").GetComponent<AudioSource>();
        windowChangeAudio.pitch = Random.Range( 0.7f, 1.2f);
        windowChangeAudio.Play();
    }

}
