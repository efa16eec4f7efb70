using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Keeps this object at least 1.5 units ahead of the player on x and never pulls it back. It
/// returns to the Menu scene once cloud2 reaches a scale of 4.1.
/// </summary>
public class FollowPlayer : MonoBehaviour
{
    public Transform player;
    public GameObject cloud2;
    
    void Update()
    {
        if (gameObject.transform.position.x <= player.position.x + 1.5f)
        {
            Vector3 position = gameObject.transform.position;
            position.x = player.position.x + 1.5f;
            gameObject.transform.position = position;
        }

        // Vector3 == compares within a small tolerance, so the scale must land on 4.1 almost
        // exactly.
        if (cloud2.transform.localScale == new Vector3(4.1f, 4.1f, 4.1f))
        {
            SceneManager.LoadScene("Menu");
        }
    }
}
