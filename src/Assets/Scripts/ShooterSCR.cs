/*
 * Drives the Shooter in eight directions with a CharacterController, turns it toward the mouse
 * cursor, and fires a bullet on Space or left click.
 */
using UnityEngine;

public class ShooterSCR : MonoBehaviour
{
    public CharacterController Controller;
    private float Speed;
    private float RealSpeed = 6;

    float rotationSpeed = 55;

    Vector2 input;
    public float xInput;
    public float yInput;

    Vector2 direction;
    Vector2 velocity;


    public GameObject bullet;

    // Start is called before the first frame update
    void Start()
    {
        Controller = GetComponent<CharacterController>();
    }

    // Update is called once per frame
    void Update()
    {
        // Speed is reset to 6 each frame; with both axes held it drops to 3 per axis, a diagonal
        // speed of about 4.24.
        Speed = RealSpeed;

        xInput = Input.GetAxisRaw("Horizontal");
        yInput = Input.GetAxisRaw("Vertical");

        input = new Vector2(Input.GetAxisRaw("Horizontal"), Input.GetAxisRaw("Vertical"));

        if (Input.GetAxisRaw("Horizontal") != 0 || Input.GetAxisRaw("Vertical") != 0)
        {
            if (Input.GetAxisRaw("Horizontal") != 0 && Input.GetAxisRaw("Vertical") != 0)
            {
                Speed = RealSpeed / 2;
            }

        }

        direction = new Vector2(input.x, input.y);
        velocity = direction * Speed * Time.deltaTime;
        Controller.Move(velocity);


        Vector3 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        // LookRotation with Vector3.forward turns the local up axis toward the cursor, and since
        // BulletSCR moves along its own up axis, bullets spawned with this rotation fly toward the
        // cursor.
        transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(Vector3.forward, mousePos - transform.position), 50 * Time.deltaTime);


        if (Input.GetKeyDown(KeyCode.Space) || Input.GetMouseButtonDown(0)) { Shoot(); }
    }

    public void Shoot()
    {
        Instantiate(bullet, transform.position, transform.rotation);
    }
}
