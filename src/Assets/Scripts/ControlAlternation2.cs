/*
 * Performs the same Left Shift switch between the Puzzler and the Shooter as the cooldown-based
 * controller, but allows switching to the Shooter only while the static isOnActivator flag is
 * true. PuzzlerSCR2 sets that flag when the Puzzler enters an Activator trigger and clears it on
 * exit.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ControlAlternation2 : MonoBehaviour
{
    public float transitionWeight = 20f;
    public float cameratransitionWeight = 10f;

    public ShooterSCR shooterScript;
    public PuzzlerSCR2 puzzlerScript;

    public bool PuzzlerActive;
    public bool ShooterActive;
    private float DefaultCooldown = 5f;

    public GameObject puzzlerObject;
    public GameObject shooterObject;
    public GameObject cameraObject;
    public Camera CameraCam;

    public float CooldownTimer;

    /// <summary>
    /// Static so that PuzzlerSCR2 can set it without a reference to this component; a static field
    /// keeps its value across scene loads.
    /// </summary>
    public static bool isOnActivator;

    public AudioSource PuzzleraudioPlayer;
    public AudioSource ShooteraudioPlayer;

    void Start()
    {

        PuzzlerActive = true;
        ShooterActive = false;

        // Cleared on start because the static value would otherwise carry over from a previous run
        // of the scene, allowing a switch before the Puzzler reaches an Activator.
        isOnActivator = false;

        CameraCam = cameraObject.GetComponent<Camera>();

        PuzzleraudioPlayer = GameObject.Find("ToPuzzlerSound").GetComponent<AudioSource>();
        ShooteraudioPlayer = GameObject.Find("ToShooterSound").GetComponent<AudioSource>();
    }


    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.LeftShift) && PuzzlerActive == true && isOnActivator == true)
        {
            ShooterActive = true;
            ShooteraudioPlayer.Play();
            PuzzlerActive = false;
        }
        else if (Input.GetKeyDown(KeyCode.LeftShift) && ShooterActive == true)
        {
            PuzzlerActive = true;
            ShooterActive = false;
            PuzzleraudioPlayer.Play();
            CooldownTimer = 0;
        }


        CooldownTimer += Time.deltaTime;


        if (PuzzlerActive)
        {
            puzzlerScript.enabled = true;

            CameraCam.orthographicSize = Mathf.SmoothStep(CameraCam.orthographicSize, 6, cameratransitionWeight * Time.deltaTime);
            // Position lerps with t = 20 × deltaTime, about a third of the remaining distance per
            // frame at 60 fps, so the camera trails the active character.
            cameraObject.transform.position = Vector2.Lerp(cameraObject.transform.position, puzzlerScript.transform.position, transitionWeight * Time.deltaTime);
        }
        else
        {
            puzzlerScript.enabled = false;
        }

        if (ShooterActive)
        {
            shooterScript.enabled = true;


            CameraCam.orthographicSize = Mathf.SmoothStep(CameraCam.orthographicSize, 12, cameratransitionWeight * Time.deltaTime);
            cameraObject.transform.position = Vector2.Lerp(cameraObject.transform.position, shooterScript.transform.position, transitionWeight * Time.deltaTime);
        }
        else
        {
            shooterScript.enabled = false;
        }

    }




}
