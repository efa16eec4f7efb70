using UnityEngine;

/// <summary>
/// Toggles the saved "SoundBoolean" setting on each release, after a short cooldown; the other
/// scripts read 0 as sound on. The off state is shown as a dimmed, shrunk button, and Start
/// restores that look from the saved value.
/// </summary>
public class SoundButton : MonoBehaviour
{
    private int numberOfTouch;
    private float touchCooldown = 1;

    void Start()
    {
        // A missing key reads as 0, so the button starts in the sound-on look.
        if (PlayerPrefs.GetInt("SoundBoolean") == 0)
        {
            numberOfTouch = 0;

            gameObject.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
            gameObject.transform.localScale = new Vector3(1, 1, 1);
        }

        if (PlayerPrefs.GetInt("SoundBoolean") == 1)
        {
            numberOfTouch = 1;

            gameObject.GetComponent<SpriteRenderer>().color = new Color(0.7f, 0.7f, 0.7f, 1f);
            gameObject.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
        }
        
    }

    void OnMouseUp()
    {
        // Each branch resets touchCooldown to 1, so once the first check passes the second one
        // fails. A single release therefore toggles only once.
        if (touchCooldown <= 0 && numberOfTouch == 0)
        {
            touchCooldown = 1;

            numberOfTouch = 1;

            // The click plays only when switching to 1, just before sound is turned off.
            gameObject.GetComponent<AudioSource>().Play();

            gameObject.GetComponent<SpriteRenderer>().color = new Color(0.7f, 0.7f, 0.7f, 1f);
            gameObject.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);


            PlayerPrefs.SetInt("SoundBoolean", 1);
            PlayerPrefs.Save();

        }

        if (touchCooldown <= 0 && numberOfTouch == 1)
        {
            touchCooldown = 1;

            numberOfTouch = 0;

            gameObject.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
            gameObject.transform.localScale = new Vector3(1, 1, 1);

            PlayerPrefs.SetInt("SoundBoolean", 0);
            PlayerPrefs.Save();
        }
    }

    void Update()
    {
        if (touchCooldown >= 0)
        {
            // Counts down by 0.1 per frame, not per second. Starting from 1, the button is ready
            // again after about 11 frames.
            touchCooldown = touchCooldown - 0.1f;
        }
    }
}
