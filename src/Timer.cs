/*
 * Draws a countdown scaled from a 1280×800 layout, with the starting time picked from the saved
 * StartLevelId. Seconds and the fraction come from goalTime minus Time.time on each GUI pass.
 * Minutes are tracked separately and decremented when the seconds fall below 1. A shared game-over
 * flag or an expired timer shows the game-over dialog.
 */
using UnityEngine;


public class Timer : MonoBehaviour
{
	private float goalTime = 0.0f;             
	private float totalTime=0.0f;
	private string textTime;				
	

	private float native_width;		
	private float native_height;
	public GUIStyle style;	
	public GameObject gameOverDialog;
	public bool shouldStop=false;
	public bool isDecrementMinute;
	private float minutes, seconds, fraction;
	
	void Awake ()
	{

		native_width = 1280;
		native_height = 800;
		isDecrementMinute = true;
		// GetInt returns 0 when the key is absent, so that case uses the first branch.
		int startLevelId = PlayerPrefs.GetInt ("StartLevelId");
		if (startLevelId == 0) {
			minutes = 1;
			// For id 0 the display starts at 01:01; once t drops below 61, seconds fall under 1,
			// minutes become 0 and the display then shows 00:59.
			totalTime = 61;
		} else if (startLevelId == 1) {
			minutes = 0;
			totalTime = 51;	
		} else if (startLevelId== 2||startLevelId==3||startLevelId==4) {
			minutes = 1;
			totalTime = 70;	
		} 
		else {
			totalTime =80;
			minutes = 1;
		
		}
		goalTime =Time.time + totalTime;
	}
	
	

	void OnGUI ()
	{

		float rx = Screen.width / native_width;
		float ry = Screen.height / native_height;
		
			// Set matrix to the scale it
		GUI.matrix = Matrix4x4.TRS (new Vector3 (0,0, 0), Quaternion.identity, new Vector3 (rx, ry , 1.0f));
		string timeLeft = string.Empty;
			// Measure time
		float t = goalTime - Time.time;
		// shouldStop freezes the shown seconds and fraction, while t keeps counting down.
		if (!shouldStop) {
			seconds = (t % 60);
			fraction = (t * 100) % 100;
		}
		// The 2-second Invoke outlasts the one-second window in which seconds stay under 1, so
		// each pass through zero removes only one minute.
		if (seconds < 1 && minutes>=1 && isDecrementMinute==true) {
			
			isDecrementMinute=false;
			minutes--;
			Invoke("ResetMinuteBool",2);
		}
		if (StagDirectionDetector.isGameOver) {
			timeLeft = string.Format ("{0:00}:{1:00}:{2:00}", 0, 0, 0);		
			ShowGameOverDialog();
			GUI.Label (new Rect (0, 0, 0, 0), timeLeft, style);
			return;
		}

		
		// Once t goes negative, t % 60 is negative too, so this branch shows zeros and the dialog
		// on every GUI call.
		if (seconds > 0 || t > 0) {
			timeLeft = string.Format ("{0:00}:{1:00}:{2:00}", minutes, seconds, fraction);		
		}
		else if (seconds <= 0)
		{
			timeLeft = string.Format ("{0:00}:{1:00}:{2:00}", 0,0,0);		
			ShowGameOverDialog();
			
		}
		
		GUI.Label (new Rect (0, 0, 0, 0), timeLeft, style);	
	}
	void ShowGameOverDialog()
	{
		gameOverDialog.GetComponent<GameOverDialog> ().MakeDialogVisibleInvisble (true);
		gameOverDialog.GetComponent<GameOverDialog> ().ShowKilled ();
	}

	void ResetMinuteBool()
	{
		isDecrementMinute=true;
	}
}
