/*
 * Draws the crosshair texture on every GUI pass at the screen centre, sized as 3% of the screen
 * width. Other scripts switch it between the black and red textures.
 */
using UnityEngine;

public class CrossHair : MonoBehaviour {

    public GameObject gun1;
    public GameObject gun2;
    
    private Rect crossHairRect;
    private float crossHairSize;

    private Texture crosshairTexture;
    public Texture blackCrosshair;
    public Texture redCrosshair;

    void Awake()
    {
        crosshairTexture = blackCrosshair; //defult to black cross hair.
        crossHairSize = Screen.width * 0.03f;
    }

    void OnGUI()
    {
        // With gun1 active the rect is centred on the screen. Otherwise its top-left corner sits
        // at the centre, so it is offset by half its size; on a 1280-wide screen that size is
        // 38.4.
        if (gun1.activeInHierarchy)
            crossHairRect = new Rect(Screen.width / 2 - crossHairSize / 2.0f, Screen.height / 2 - crossHairSize / 2.0f, crossHairSize, crossHairSize);
        else
            crossHairRect = new Rect(Screen.width / 2, Screen.height / 2, crossHairSize, crossHairSize);

        GUI.DrawTexture(crossHairRect, crosshairTexture);
    }

    //Change cross hair color

    public void BlackCrossHair()
    {
        crosshairTexture = blackCrosshair; 
    }

    public void RedCrossHair()
    {
        crosshairTexture = redCrosshair;
    }
}
