/*
 * Level-complete panel with the same hide-controls logic as the game-over panel, plus a
 * killed-count label and a next-level button. Both buttons show an ad and reset Stag's dead count.
 * Next level also advances the saved progress in PlayerPrefs before reloading the current scene,
 * where Levels reads "StartLevelId" to pick the level to activate.
 */
using UnityEngine;

public class LevelCompleteDialog : MonoBehaviour {

    public GUITexture restartButton;
    public GUITexture nextLevelButton;
    public GameObject killed;
    public GameObject gun1;
    public GameObject gun2;
    public GameObject zoom;
    public GameObject gunSwitch;
    public GameObject shoot;

    private AdsControl ads;

    void Awake()
    {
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
        killed.guiText.text = string.Empty + Stag.GetDeadCount();
    }

	void Update () {
        if (Input.GetMouseButtonDown(0))
        {
            if (restartButton.HitTest(Input.mousePosition))
            {
                ads.enableStartappAd();
                Stag.SetDeadCount();
                Application.LoadLevel(Application.loadedLevel);
            }
            else if (nextLevelButton.HitTest(Input.mousePosition))
            {
                ads.enableStartappAd();
                Stag.SetDeadCount();
                int selectedLevel = PlayerPrefs.GetInt("StartLevelId"); // Selected Level
                int previousCompletedLevel = PlayerPrefs.GetInt("ring");

                // "ring" holds the furthest unlocked level. Playing at or beyond it unlocks one
                // more, while replaying an earlier level only moves the selection. Example: ring 2
                // with selected 2 gives ring 3 and selected 3; ring 3 with selected 1 gives
                // selected 2 and leaves ring unchanged.
                if (selectedLevel >= previousCompletedLevel)
                {
                    PlayerPrefs.SetInt("ring", previousCompletedLevel + 1);
                    PlayerPrefs.SetInt("StartLevelId", selectedLevel + 1);
                }
                else if (selectedLevel < previousCompletedLevel)
                {
                    PlayerPrefs.SetInt("StartLevelId", selectedLevel + 1);
                }
                Application.LoadLevel(Application.loadedLevel);
            }
        }
	}
}
