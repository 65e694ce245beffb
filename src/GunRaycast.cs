using UnityEngine;

public class GunRaycast : MonoBehaviour {

    private int rayLength;
    private CrossHair crossHair;
    private RaycastHit hit;
	// Use this for initialization
	void Awake () {
        rayLength = 3000;
        crossHair = GameObject.Find("Crosshair").GetComponent<CrossHair>();
	}
	
	// Update is called once per frame
	void Update () {
        Vector3 shootDirection = Vector3.zero;

        // Gun2 aims along its local right axis. Any object not named Gun1 or Gun2 gets a zero
        // direction.
        if (gameObject.name == "Gun1")
            shootDirection = transform.TransformDirection(Vector3.forward);
        else if(gameObject.name == "Gun2")
            shootDirection = transform.TransformDirection(Vector3.right);

        Debug.DrawRay(transform.position, shootDirection * rayLength, Color.green);
       
            // Turns red only over the four animal tags within 3000 units, and black over anything
            // else or nothing.
            if (Physics.Raycast(transform.position, shootDirection, out hit, rayLength))
            {
                if (hit.collider.gameObject.tag == "stag" || hit.collider.gameObject.tag == "agent" || hit.collider.gameObject.tag == "rabbit" || hit.collider.gameObject.tag == "rabbitagent")
                {
                    crossHair.RedCrossHair();
                }
                else
                    crossHair.BlackCrossHair();
            }
            else
                crossHair.BlackCrossHair();
            
    }
}
