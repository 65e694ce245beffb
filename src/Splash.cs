/*
 * Draws the splash texture stretched over the whole screen. One second after Start it starts the
 * activity indicator and loads the scene named Menu.
 */
using UnityEngine;
using System.Collections;

public class Splash : MonoBehaviour {
    public Texture splash;

    void Start()
    {
        Invoke("LoadMenuScene", 1);
    }
    
    void OnGUI()
    {
        GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), splash, ScaleMode.StretchToFill);
    }

    void LoadMenuScene()
    {
        StartCoroutine(Load());
        Application.LoadLevel("Menu");
    }

    IEnumerator Load()
    {
        Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Large);
        Handheld.StartActivityIndicator();
        yield return new WaitForSeconds(0.0f);
    }
}
