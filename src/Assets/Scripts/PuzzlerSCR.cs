/*
 * Moves the Puzzler with a CharacterController along one axis at a time, turning it to face up,
 * down, left or right, and scores coins it touches through the tagged MainManager.
 */
using UnityEngine;

public class PuzzlerSCR : MonoBehaviour
{
    public CharacterController Controller;
    float Speed = 3.5f;
    float rotationSpeed = 55;

    Vector2 input;
    public float xInput;
    public float yInput;

    Vector2 direction;
    Vector2 velocity;


    // Start is called before the first frame update
    void Start()
    {
        Controller = GetComponent<CharacterController>();
    }

    // Update is called once per frame
    void Update()
    {

        xInput = Input.GetAxisRaw("Horizontal");
        yInput = Input.GetAxisRaw("Vertical");

        // When both axes are held neither branch runs, so input keeps its previous value and the
        // Puzzler continues in its last direction; with no keys held both branches set input to
        // zero.
        if (Input.GetAxisRaw("Vertical") == 0)
        {
            if (Input.GetAxisRaw("Horizontal") != 0)
            {
                // input still holds the value stored on earlier frames here; an x of 1 aims the z
                // angle at -90 and -1 aims it at 90.
                Quaternion toRotation = Quaternion.Euler(transform.localRotation.x, transform.localRotation.y, 90 * -input.x);
                // Slerp with t = 55 × deltaTime is about 0.92 at 60 fps, so the turn is close to a
                // snap.
                transform.localRotation = Quaternion.Slerp(transform.localRotation, toRotation, rotationSpeed * Time.deltaTime);
            }

            input = new Vector2(Input.GetAxisRaw("Horizontal"), 0);
        }
        if (Input.GetAxisRaw("Horizontal") == 0)
        {
            if (Input.GetAxisRaw("Vertical") == 1)
            {
                Quaternion toRotation = Quaternion.Euler(transform.localRotation.x, transform.localRotation.y, 0);
                transform.localRotation = Quaternion.Slerp(transform.localRotation, toRotation, rotationSpeed * Time.deltaTime);
            }
            if (Input.GetAxisRaw("Vertical") == -1)
            {
                Quaternion toRotation = Quaternion.Euler(transform.localRotation.x, transform.localRotation.y, 180);
                transform.localRotation = Quaternion.Slerp(transform.localRotation, toRotation, rotationSpeed * Time.deltaTime);

            }
            input = new Vector2(0, Input.GetAxisRaw("Vertical"));

        }


        direction = new Vector2(input.x, input.y);
        // At 3.5 units per second, one frame at 60 fps moves about 0.058 units.
        velocity = direction * Speed * Time.deltaTime;
        Controller.Move(velocity);
        

    }




    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Coin")
        {
            GameObject.FindWithTag("MainManager").GetComponent<GameManagerScript>().Score(1);
            AudioSource audioPlayer = GameObject.Find("CoinPickupSound").GetComponent<AudioSource>();
            audioPlayer.pitch = Random.Range(0.8f, 1.2f);
            audioPlayer.Play();
            Destroy(other.gameObject);

        }
    }
}
