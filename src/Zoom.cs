/*
 * Clicking this object's GUI texture toggles sniper mode, which hides the shoot icon and draws the
 * scope. FixedUpdate eases the main camera's field of view toward 10 while zoomed and back toward
 * 60 otherwise.
 */
using UnityEngine;


public class Zoom : MonoBehaviour {
	public Texture sniperScope;
	public bool sniperMode=false;
	public GameObject shootIcon;

	void Update(){		
			if(Input.GetMouseButtonDown(0)){
			if(this.gameObject.guiTexture.HitTest(Input.mousePosition))
			{
				setCameraZoom();
			}			
		}
	}

	/// <summary>
	/// Turns the zoom off and resets the view to 60 at once, without easing.
	/// </summary>
	public void SetCameraToDefault ()
	{
		sniperMode = false;
		Camera.main.fieldOfView = 60.0f;
		shootIcon.SetActive (true);
	}

	void FixedUpdate(){
		if(sniperMode){
			if(Camera.main.fieldOfView>10.0f){
				// 100 divided by 1.25 gives 80 degrees per second while zooming in.
				Camera.main.fieldOfView -= 1*Time.deltaTime*100.0f/(10.0f/8);
			}		
		}
		else{
		// The check runs before the step, so the view can end slightly above 60.
		if(Camera.main.fieldOfView<=60.0f){
				Camera.main.fieldOfView += 1*Time.deltaTime*100.0f/(10.0f/10);
			}		
						
		}
	}		
		
	public void setCameraZoom (){
		sniperMode=!sniperMode;
		if(sniperMode)
		{
			shootIcon.SetActive(false);
		  
		}
		else
		{
			shootIcon.SetActive(true);
		}
	}
	void OnGUI(){
		if(sniperMode){
		// Centred horizontally; the 0.45 factor sets the scope slightly below the vertical centre.
		GUI.DrawTexture(new Rect(Screen.width*0.5f-sniperScope.width*0.5f,Screen.height*0.5f-sniperScope.height*0.45f,
							sniperScope.width,sniperScope.height),sniperScope);
		}
	}

}
