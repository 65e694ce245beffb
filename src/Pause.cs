/*
 * Pauses and resumes the game by setting Time.timeScale to 0 or 1 when the pause or play
 * GUITexture is tapped. It swaps which button shows by moving the visible one to y 10 and the
 * other to y -126, both at pause's x. Update keeps running at time scale 0, so taps still
 * register.
 */
using UnityEngine;

public class Pause : MonoBehaviour {

    public GUITexture pause;
    public GUITexture play;
    
	// Update is called once per frame
	void Update () {
        
            if (Input.GetMouseButtonDown(0))
            {
                if (pause.HitTest(Input.mousePosition))
                {
                    Time.timeScale = 0;
                    play.pixelInset = new Rect(pause.pixelInset.x, 10, 102.8f, 105.4f);
                    pause.pixelInset = new Rect(pause.pixelInset.x, -126, 102.8f, 105.4f); 
                }
                else if (play.HitTest(Input.mousePosition))
                {
                    Time.timeScale = 1;
                    pause.pixelInset = new Rect(pause.pixelInset.x, 10f, 102.8f, 105.4f);
                    play.pixelInset = new Rect(pause.pixelInset.x, -126, 102.8f, 105.4f);
                }
                   
            }
	}
}
