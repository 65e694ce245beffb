/*
 * Game-over panel. MakeDialogVisibleInvisble hides the active gun and the switch and shoot
 * controls, then sets the panel's own visibility. Update handles taps on its two buttons. Both
 * buttons show an ad and reset Stag's dead count before loading a scene: the menu button loads
 * build index 1 and restart reloads the current scene.
 */
using UnityEngine;

public class GameOverDialog : MonoBehaviour {
    public GUITexture restartButton;
    public GUITexture menuButton;
    public GameObject gun1;
    public GameObject gun2;
    public GameObject zoom;
    public GameObject gunSwitch;
    public GameObject shoot;

    private AdsControl ads;

    void Awake()
    {
        // Needs an object tagged "control" with an AdsControl component in the scene, or this
        // lookup fails.
        ads = GameObject.FindGameObjectWithTag("control").GetComponent<AdsControl>();
    }

    public void MakeDialogVisibleInvisble(bool makeVisible)
    {
        if (gun1.activeInHierarchy)
            gun1.SetActive(false);
        else
        {
            gun2.SetActive(false);
            zoom.SetActive(false);
        }

        gunSwitch.SetActive(false);
        shoot.SetActive(false);

        gameObject.SetActive(makeVisible);
    }

    public void ShowKilled()
    {
        GameObject.Find("Killed").guiText.text = string.Empty + Stag.GetDeadCount();
    }

	// Update is called once per frame
	void Update () {
        if (Input.GetMouseButtonDown(0))
        {
            if (menuButton.HitTest(Input.mousePosition))
            {
                ads.enableStartappAd();
                Stag.SetDeadCount();
                Application.LoadLevel(1);
            }
            else if (restartButton.HitTest(Input.mousePosition))
            {
                ads.enableStartappAd();
                Stag.SetDeadCount();
                Application.LoadLevel(Application.loadedLevel);
            }

            
        }
	}


}
