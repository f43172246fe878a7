/*
 * Loads a StartApp ad at start; on each release of Escape (the Android back button), it lets the
 * wrapper handle the press first and quits the application only when the wrapper returns false.
 */
using StartApp;
using UnityEngine;

public class StartAppBackPlugin : MonoBehaviour
{

    void Start()
    {
        StartAppWrapper.loadAd();
    }

    /**
     * Android back button
     * */
    void Update()
    {
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            if (!StartAppWrapper.onBackPressed(this.gameObject.name))
            {
                    exit();
            }
        }
    }

    void exit()
    {
        Application.Quit();
    }
}
