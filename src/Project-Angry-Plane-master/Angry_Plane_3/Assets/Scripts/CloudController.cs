/*
 * Drifts a cloud leftward at a random speed and size. After a random delay it spawns one copy 9
 * units ahead of the player at a random height. The copy runs its own Start and repeats this, so
 * clouds form a chain. Clouds more than 10 units behind the player are destroyed.
 */
using UnityEngine;

public class CloudController : MonoBehaviour
{
    private float time = 0.1f;
    private float sizeCloud;
    private float YpositionOtherCloud;
    public Transform player;
    private float speed;
    public bool menuScene;

    void Start()
    {
        sizeCloud = Random.Range(0.7f, 1f);

        if (menuScene == false)
        {
            // time falls by 0.1 per second. So 0.01–0.2 gives a wait of 0.1–2 seconds in the game,
            // and 0.4–0.8 in the menu gives 4–8 seconds.
            time = Random.Range(0.01f, 0.2f);
        }

        if (menuScene == true)
        {
            time = Random.Range(0.4f, 0.8f);
        }

        YpositionOtherCloud = Random.Range(1.25f, 4f);

        speed = Random.Range(0.3f, 0.7f);

        gameObject.transform.localScale = new Vector3(sizeCloud, sizeCloud, sizeCloud);
    }

    void Update()
    {
        Vector2 velocity = gameObject.GetComponent<Rigidbody2D>().velocity;
        velocity.x = -speed;
        gameObject.GetComponent<Rigidbody2D>().velocity = velocity;

        time -= 0.1f * Time.deltaTime;

        if (time <= 0)
        {
            Instantiate(gameObject, new Vector2(player.position.x + 9, YpositionOtherCloud), Quaternion.identity);
            // Setting time to 100 pushes the next spawn about 1000 seconds away, so each cloud in
            // practice spawns a single successor.
            time = 100;
        }

        if (gameObject.transform.position.x < player.position.x - 10)
        {
            Destroy(gameObject);
        }
    }
}
