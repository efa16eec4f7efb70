/*
 * Each time this object starts, it moves the saved landscape choice one step along the cycle 1, 2,
 * 3, back to 1. If no choice exists yet, it first stores 1.
 */
using UnityEngine;

public class BackgroundSelection : MonoBehaviour
{
    private bool empty = true;

    void Start()
    {
        if (!PlayerPrefs.HasKey("numberLandscape"))
        {
            PlayerPrefs.SetInt("numberLandscape", 1);
        }

        // The empty flag limits Start to one step. Without it, a stored 1 would become 2, then 3,
        // then 1 again within the same call. A missing key therefore ends as 2.
        if (PlayerPrefs.GetInt("numberLandscape") == 1 && empty == true)
        {
            PlayerPrefs.SetInt("numberLandscape", 2);
            empty = false;
        }

        if (PlayerPrefs.GetInt("numberLandscape") == 2 && empty == true)
        {
            PlayerPrefs.SetInt("numberLandscape", 3);
            empty = false;
        }

        if (PlayerPrefs.GetInt("numberLandscape") == 3 && empty == true)
        {
            PlayerPrefs.SetInt("numberLandscape", 1);
            empty = false;
        }
    }
}
