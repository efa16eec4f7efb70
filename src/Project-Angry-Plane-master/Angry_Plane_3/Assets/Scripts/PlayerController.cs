using UnityEngine;

/// <summary>
/// Drives the plane. It gets an upward push at start and then moves right by a fixed step each
/// frame. Each click or new touch stops it and pushes it downward. When it falls below y = -4.25,
/// cloudOpen is shown and its sound is played, once.
/// </summary>
public class PlayerController : MonoBehaviour
{
    public GameObject cloudOpen;
    private bool empty = true;

    void Start()
    {
        gameObject.GetComponent<Rigidbody2D>().AddForce(new Vector2(0, 400));
    }

    void Update()
    {
        Vector3 position = gameObject.transform.position;
        // The step is per frame and is not scaled by Time.deltaTime, so forward speed follows the
        // frame rate. At 60 fps that is 1.8 units per second.
        position.x = gameObject.transform.position.x + 0.03f;
        gameObject.transform.position = position;

        if (Input.GetMouseButtonDown(0))
        {
            // Zeroing the velocity first makes every tap give the same -600 push, whatever the
            // plane was doing before.
            gameObject.GetComponent<Rigidbody2D>().velocity = new Vector2(0, 0);

            gameObject.GetComponent<Rigidbody2D>().AddForce(new Vector2(0, -600));

            if (PlayerPrefs.GetInt("SoundBoolean") == 0)
            {
                gameObject.GetComponent<AudioSource>().Play();
            }
        }

        foreach (Touch touch in Input.touches)
        {
            if (touch.phase == TouchPhase.Began)
            {
                gameObject.GetComponent<Rigidbody2D>().velocity = new Vector2(0, 0);

                gameObject.GetComponent<Rigidbody2D>().AddForce(new Vector2(0, -600));

                if (PlayerPrefs.GetInt("SoundBoolean") == 0)
                {
                    gameObject.GetComponent<AudioSource>().Play();
                }
            }
        }

        if (gameObject.transform.position.y < -4.25f)
        {
            // empty makes this fire once. Otherwise each later frame spent below -4.25 would
            // reactivate cloudOpen and replay the sound.
            if (empty == true)
            {
                cloudOpen.SetActive(true);

                if (PlayerPrefs.GetInt("SoundBoolean") == 0)
                {
                    cloudOpen.GetComponent<AudioSource>().Play();
                }

                empty = false;
            }
        }
    }
}
