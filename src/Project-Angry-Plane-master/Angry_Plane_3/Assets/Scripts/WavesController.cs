using UnityEngine;

/// <summary>
/// Works like the background tiles. Once the player comes within 3 units, it clones this wave strip
/// 6.9 units further right at y = 0, once per instance.
/// </summary>
public class WavesController : MonoBehaviour
{
    private int empty = 1;
    public Transform player;
    
    void Update()
    {
        if (gameObject.transform.position.x <= player.position.x + 3)
        {
            if (empty == 1)
            {
                Instantiate(gameObject, new Vector2(gameObject.transform.position.x + 6.9f, 0f), Quaternion.identity);
                empty = 0;
            }
        }
    }
}
