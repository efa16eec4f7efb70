using UnityEngine;

/// <summary>
/// Acts when the object named "Player" enters this trigger. It hides the player and spawns an
/// explosion here. If sound is on it plays the bang, then it removes the parent object and shows
/// cloudOpen.
/// </summary>
public class ExplosionTrigger : MonoBehaviour
{
    public GameObject explosion;
    public GameObject cloudOpen;
    public GameObject bangObject;

    void OnTriggerEnter2D(Collider2D collider)
    {
        if (collider.gameObject.name == "Player")
        {
            collider.gameObject.SetActive(false);
            Instantiate(explosion, gameObject.transform.position, Quaternion.identity);

            if (PlayerPrefs.GetInt("SoundBoolean") == 0)
            {
                bangObject.GetComponent<AudioSource>().Play();
            }

            // Destroy takes effect at the end of the frame. So the next line still runs, even
            // though this object is removed along with its parent.
            Destroy(transform.parent.gameObject);
            cloudOpen.SetActive(true);
        }
    }
}
