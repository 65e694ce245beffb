/*
 * Draws loadingTexture over the whole screen. It lays the texture out at a fixed 1280x800 size and
 * scales the GUI matrix by the ratio of screen size to that native size on each axis.
 */
using UnityEngine;

public class Loading : MonoBehaviour {

    private float native_width;
    private float native_height;
    public Texture loadingTexture;

	// Use this for initialization
	void Start () {
        native_width = 1280;
        native_height = 800;
	}
	
    void OnGUI()
    {
        float rx = Screen.width / native_width;
        float ry = Screen.height / native_height;
        GUI.matrix = Matrix4x4.TRS(new Vector3(0, 0, 0), Quaternion.identity, new Vector3(rx, ry, 1));
        GUI.DrawTexture(new Rect(0, 0, native_width, native_height), loadingTexture);
    }

}
