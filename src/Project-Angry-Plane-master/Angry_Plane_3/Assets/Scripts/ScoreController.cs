using UnityEngine;

/// <summary>
/// Each frame sets the score from the player's x and shows it. Whenever the score beats the stored
/// highscore, it is saved as the new highscore.
/// </summary>
public class ScoreController : MonoBehaviour
{
    public GameObject player;
    public int score;
    
    void Update()
    {
        // The cast truncates toward zero. For example, x = 10.8 gives 14 and x = -4 gives 0.
        score = (int)(player.transform.position.x + 3.3f);
        gameObject.GetComponent<GUIText>().text = "" + score;

        if (score > PlayerPrefs.GetInt("Highscore"))
        {
            PlayerPrefs.SetInt("Highscore", score);
        }
    }
}
