/*
 * Tiles the background. Start shows the one landscape picked by the saved "numberLandscape" value.
 * Update clones this object 6 units further right once the player nears it.
 */
using UnityEngine;

public class BackgroundController : MonoBehaviour
{
    private int empty = 1;
    public GameObject landscape1;
    public GameObject landscape2;
    public GameObject landscape3;
    public Transform player;

    void Start()
    {
        // Values other than 1, 2 or 3 match no branch, and a missing key reads as 0. In that case
        // all three landscapes keep the active state they were given in the scene.
        if (PlayerPrefs.GetInt("numberLandscape") == 1)
        {
            landscape1.SetActive(true);
            landscape2.SetActive(false);
            landscape3.SetActive(false);
        }

        if (PlayerPrefs.GetInt("numberLandscape") == 2)
        {
            landscape2.SetActive(true);
            landscape3.SetActive(false);
            landscape1.SetActive(false);
        }

        if (PlayerPrefs.GetInt("numberLandscape") == 3)
        {
            landscape3.SetActive(true);
            landscape1.SetActive(false);
            landscape2.SetActive(false);
        }
    }

    void Update()
    {
        // Example: a tile at x = 10 is copied to x = 16 once the player passes x = 8. empty then
        // keeps this instance from spawning a second tile.
        if (gameObject.transform.position.x <= player.position.x + 2)
        {
            if (empty == 1)
            {
                Instantiate(gameObject, new Vector2(gameObject.transform.position.x + 6, 0.28f), Quaternion.identity);
                empty = 0;
            }
        }
    }
}
