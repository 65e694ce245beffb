/*
 * Main menu drawn with immediate-mode GUI in a fixed 1280x800 layout scaled to the screen. Start
 * loads the textures and restores the music and sound flags from PlayerPrefs. OnGUI then shows
 * either four menu buttons or the settings popup, as settingClick decides. Escape toggles isQuit,
 * and a GUI pass that sees it set calls Application.Quit. The music flag drives the global
 * AudioListener volume, while the sound flag is only stored.
 */
using UnityEngine;
using System.Collections;

public class MainMenu : MonoBehaviour {

    public GUISkin guiSkin;

    private Texture menuTex;
    private Texture popup;
    private bool isMusic = true;
    private bool isSound = true;
    private bool isQuit;
    private bool settingClick = false;

   
    private float native_width;
    private float native_height;

	// Use this for initialization
     void Start()
    {
      
        native_width = 1280;
        native_height = 800;
        LoadResources();

        // Any stored value other than "OFF", including an unset key, leaves music on.
        string musicStatus = PlayerPrefs.GetString("MusicStatus");
        if (musicStatus == "OFF")
        {
            isMusic = false;
            AudioListener.volume = 0;
        }
        else
        {
            isMusic = true;
            AudioListener.volume = 1;
        }

        string soundStatus = PlayerPrefs.GetString("SoundStatus");
        if (soundStatus == "OFF")
        {
            isSound = false;
        }
        else
        {
            isSound = true;
        }
    
	}

    // Update is called once per frame
    void Update()
    {

        if (Input.GetKeyDown(KeyCode.Escape))
            isQuit = !isQuit;
        
    }


    void OnGUI()
    {
        GUI.skin = guiSkin;

        float rx = Screen.width / native_width;
        float ry = Screen.height / native_height;
        // Scaling the matrix lets every Rect below be written in 1280x800 units; on a 1920x1080
        // screen rx is 1.5 and ry is 1.35.
        GUI.matrix = Matrix4x4.TRS(new Vector3(0, 0, 0), Quaternion.identity, new Vector3(rx, ry, 1));
        GUI.DrawTexture(new Rect(0, 0, native_width, native_height), menuTex);

        if (!isQuit)
        {
            // Main Menu Buttons.
            if (!settingClick )
            {
                // Each button draws only its custom style, indexed into guiSkin.customStyles, so
                // the skin needs at least twelve styles.
                if (GUI.Button(new Rect(100, 700, 200, 90), string.Empty, guiSkin.customStyles[8]))
                {
                    // The coroutine runs synchronously up to its yield, so the activity indicator
                    // has already started when LoadLevel(2) is requested.
                    StartCoroutine(Load());
                    Application.LoadLevel(2);
                }

                if (GUI.Button(new Rect(390, 700, 200, 90), string.Empty, guiSkin.customStyles[9]))
                {
                    Application.OpenURL("https://play.google.com/store/apps/developer?id=Sample+Studio");
                }

                if (GUI.Button(new Rect(700, 700, 200, 90), string.Empty, guiSkin.customStyles[10]))
                {
                    Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.deer.rabbit.hunter"); 

                }

                if (GUI.Button(new Rect(1000, 700, 200, 90), string.Empty, guiSkin.customStyles[11]))
                {
                    settingClick = true;
                }
            }

            //settings buttons
            if (settingClick)
            {
                // While the popup is open it replaces the menu buttons, and the button at 500,500
                // closes it again.
                GUI.DrawTexture(new Rect(300, 60, 680,680), popup);

                if (GUI.Button(new Rect(500, 500, 280, 180), string.Empty, guiSkin.customStyles[7]))
                {
                    settingClick = false;
                }
                MusicDialog();
                SoundDialog();

            }
        }
        else
        {
            Application.Quit();
        }
    }

    /// <summary>
    /// Shows a single toggle button whose style reflects the current state: style 5 while on and
    /// style 6 while off. Pressing it flips the flag and saves the new value at once.
    /// </summary>
    void SoundDialog()
    {

        if (isSound)
        {
            if (GUI.Button(new Rect(700, 290, 160, 80), string.Empty, guiSkin.customStyles[5]))
            {
                isSound = false;
                PlayerPrefs.SetString("SoundStatus", "OFF");
                PlayerPrefs.Save();
            }

        }
        else
        {
            if (GUI.Button(new Rect(700, 290, 160, 80), string.Empty, guiSkin.customStyles[6]))
            {
                isSound = true;
                PlayerPrefs.SetString("SoundStatus", "ON");
                PlayerPrefs.Save();
             }
                
        }
    }

    /// <summary>
    /// Works like SoundDialog one row lower, but it also mutes or restores all audio through
    /// AudioListener.volume.
    /// </summary>
    void MusicDialog()
    {
        if (isMusic)
        {
            if (GUI.Button(new Rect(700, 410, 160, 80), string.Empty, guiSkin.customStyles[5]))
            {
                isMusic = false;
                AudioListener.volume = 0;
                PlayerPrefs.SetString("MusicStatus", "OFF");
                PlayerPrefs.Save();
            } 

        }
        else
        {
            if (GUI.Button(new Rect(700, 410, 160, 80), string.Empty, guiSkin.customStyles[6]))
            {
                isMusic = true;
                AudioListener.volume = 1;
                PlayerPrefs.SetString("MusicStatus", "ON");
                PlayerPrefs.Save();
            }
                
        }
    }


    /// <summary>
    /// Starts the large Android activity indicator; the zero-second wait only gives the method its
    /// yield.
    /// </summary>
    IEnumerator Load()
    {
        Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Large);
        Handheld.StartActivityIndicator();
        yield return new WaitForSeconds(0.0f);	
    }

    private void LoadResources()
    {
        // Both textures must sit under a Resources folder as MenuBG and Popup; otherwise the field
        // stays null.
        menuTex = Resources.Load("MenuBG") as Texture;
        popup = Resources.Load("Popup") as Texture;
    }
}
