using UnityEngine;

/// <summary>
/// Shows the saved highscore once at start. Pressing D deletes every PlayerPrefs key, including the
/// sound and landscape settings, and the text is not updated.
/// </summary>
public class HighscoreController : MonoBehaviour
{
    void Start()
    {
        gameObject.GetComponent<GUIText>().text = "HIGHSCORE " + PlayerPrefs.GetInt("Highscore");
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.D))
        {
            PlayerPrefs.DeleteAll();
        }
    }
}
