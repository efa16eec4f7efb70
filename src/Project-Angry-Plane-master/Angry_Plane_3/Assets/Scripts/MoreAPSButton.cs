using UnityEngine;

/// <summary>
/// A press dims the button to 70% grey and shrinks it to 0.9. On release it plays its click if
/// sound is on, opens an external store page in the browser, and restores colour and scale.
/// </summary>
public class MoreAPSButton : MonoBehaviour
{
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

        Application.OpenURL("https://play.google.com/store/apps/developer?id=braveVio");

        gameObject.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
        gameObject.transform.localScale = new Vector3(1, 1, 1);
    }
}
