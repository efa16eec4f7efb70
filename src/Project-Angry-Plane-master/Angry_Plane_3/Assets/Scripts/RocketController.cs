using UnityEngine;

/// <summary>
/// Moves a rocket left by 0.07 units per frame. After a random delay it spawns a copy 9 units ahead
/// of the player, at a height picked in Start. Hitting the player bumps the player upward and makes
/// the rocket fall faster each frame. The rocket is destroyed below y = -6 or when it is 15 units
/// behind the player.
/// </summary>
public class RocketController : MonoBehaviour
{
    private float time = 0.1f;
    private float Yposition;
    private bool rocketsFall;
    public Transform player;

    void Start()
    {
        rocketsFall = false;
        // time drops by 0.1 per second, so 0.05–0.15 gives a wait of 0.5–1.5 seconds before the
        // copy appears.
        time = Random.Range(0.05f, 0.15f);
        Yposition = Random.Range(-2.2f, 2.5f);
    }

    void Update()
    {
        Vector3 position = gameObject.transform.position;
        position.x = gameObject.transform.position.x - 0.07f;
        gameObject.transform.position = position;

        time -= 0.1f * Time.deltaTime;

        if (time <= 0)
        {
            Instantiate(gameObject, new Vector2(player.position.x + 9, Yposition), Quaternion.identity);
            // Resetting time to 10 puts the next spawn 100 seconds away.
            time = 10;
        }

        if (gameObject.transform.position.x < player.position.x - 15)
        {
            Destroy(gameObject);
        }

        if (gameObject.transform.position.y < -6)
        {
            Destroy(gameObject);
        }

        if (rocketsFall == true)
        {
            Vector2 velocity = gameObject.GetComponent<Rigidbody2D>().velocity;
            // 0.9 is taken off the vertical speed every frame, so the drop speeds up with the
            // frame rate. After 10 frames the rocket falls 9 units per second faster than before.
            velocity.y = gameObject.GetComponent<Rigidbody2D>().velocity.y - 0.9f;
            gameObject.GetComponent<Rigidbody2D>().velocity = velocity;
        }
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.name == "Player")
        {
            collision.gameObject.GetComponent<Rigidbody2D>().AddForce(new Vector2(0, 500));

            rocketsFall = true;

            if (PlayerPrefs.GetInt("SoundBoolean") == 0)
            {
                gameObject.GetComponent<AudioSource>().Play();
            }
        }
    }
}
