/*
 * Switches guns when this object's GUITexture is tapped. From gun1 it shows gun2 and the zoom
 * control; from gun2 it returns to gun1 and hides zoom. If neither gun is active, the tap does
 * nothing.
 */
using UnityEngine;

public class GunSwitch : MonoBehaviour {

    public GameObject gun1;
    public GameObject gun2;

    public GameObject zoom;
    
    // Update is called once per frame
	void Update () {
        if (Input.GetMouseButtonDown(0) && gameObject.guiTexture.HitTest(Input.mousePosition))
        {
            if (gun1.activeInHierarchy)
            {
                zoom.SetActive(true);
                gun1.SetActive(false);
                gun2.SetActive(true);

            }
            else if (gun2.activeInHierarchy)
            {
                zoom.SetActive(false);
                gun1.SetActive(true);
                gun2.SetActive(false);
            }
        }
	}
}
