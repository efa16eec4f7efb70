using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Gives the same press feedback as the other menu buttons. On release it plays a click if sound is
/// on and activates cloudOpen. Update loads GameScene only once cloud2's scale reaches 4.1, so the
/// scene change waits on that object, not on the click itself.
/// </summary>
public class PlayButton : MonoBehaviour
{
    public GameObject cloudOpen;
    public GameObject cloud2;
    
    void OnMouseDown()
    {
        gameObject.GetComponent<SpriteRenderer>().color = new Color(0.7f, 0.7f, 0.7f, 1f);
        gameObject.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
    }

    void OnMouseUp()
    {
        if (PlayerPrefs.GetInt("SoundBoolean") == 0)
        {
            gameObject.GetComponent<AudioSource>().Play();
        }

        cloudOpen.SetActive(true);

        gameObject.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
        gameObject.transform.localScale = new Vector3(1, 1, 1);
    }

    void Update()
    {
        if(cloud2.transform.localScale == new Vector3(4.1f,4.1f,4.1f))
        {
            SceneManager.LoadScene("GameScene");
        }
    }
}
