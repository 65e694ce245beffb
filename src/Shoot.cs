/*
 * Fires whichever gun is active when the shoot GUITexture is tapped, at most once per second. Ammo
 * lives only as the text of the Gun1Ammo and Gun2Ammo GUIText objects, which is parsed before each
 * shot and lowered after it. Gun1 plays its fire clip and launches a bullet. Gun2 first leaves
 * sniper zoom and then launches the sniper bullet.
 */
using UnityEngine;
using System.Collections;

public class Shoot : MonoBehaviour {

    public GameObject bullet;
    public GameObject snipperBullet;
    public GUITexture shootTexture;
    public Transform bulletPos1;
    public GameObject gun1;
    public Transform bulletPos2;
    public GameObject gun2;

    /// <summary>
    /// Holds the clip names of gun1's Animation in the order it lists them. Index 0 is used as the
    /// fire clip and index 2 blocks firing, so gun1 needs at least three clips.
    /// </summary>
    private ArrayList gun1Anims;
    private float lastFireTime;
    private float burstDelay = 1.0f;
   
	// Use this for initialization
    void Awake()
    {
        gun1Anims = new ArrayList();
        Gun1Animations(gun1);
    }

    public void Gun1Animations(GameObject gun)
    {
        Animation animation = gun.GetComponent<Animation>();
        foreach(AnimationState state in animation)
        {
            gun1Anims.Add(state.name);
        }
    }

    /// <summary>
    /// Never goes below zero: "5" becomes "4" and "0" stays "0". The text must parse as an integer,
    /// or int.Parse throws.
    /// </summary>
    string Gun1DecrementBullet()
    {
        GameObject ammoText =  GameObject.Find("Gun1Ammo");
         int ammoCount = int.Parse(ammoText.guiText.text);
         string sAmmoCount;
         if (ammoCount > 0)
         {
             
             sAmmoCount = string.Empty + (ammoCount-1);
             ammoText.guiText.text = sAmmoCount;
             return sAmmoCount;
         }
         else
         {
             sAmmoCount = "0";
             ammoText.guiText.text = sAmmoCount;
             return sAmmoCount;
         }
    }

     string Gun2DecrementBullet()
    {
        GameObject ammoText = GameObject.Find("Gun2Ammo");
         int ammoCount = int.Parse(ammoText.guiText.text);
         string sAmmoCount;
         if (ammoCount > 0)
         {
             
             sAmmoCount = string.Empty + (ammoCount-1);
             ammoText.guiText.text = sAmmoCount;
             return sAmmoCount;
         }
         else
         {
             sAmmoCount = "0";
             ammoText.guiText.text = sAmmoCount;
             return sAmmoCount;
         }
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButtonDown(0))
            if (shootTexture.HitTest(Input.mousePosition))
                if (Time.time > lastFireTime + burstDelay)
                {
                    lastFireTime = Time.time;                    
                    GunFireHandle();
                }
                
    }
    void GunFireHandle()
    {

        // Gun1 fires only while clip 2 is not playing, and a gun only while its ammo is above 0.
        // The bullet gets a force of 100 along its own forward.
        if (gun1.activeInHierarchy && !gun1.animation.IsPlaying(string.Empty + gun1Anims[2]) && int.Parse(GameObject.Find("Gun1Ammo").guiText.text) > 0)
        {
            gun1.audio.Play();
            Gun1DecrementBullet();
            gun1.animation.CrossFade(string.Empty + gun1Anims[0], 0.1f);
            GameObject clone = Instantiate(bullet, bulletPos1.position, gun1.transform.rotation) as GameObject;
            clone.rigidbody.AddForce(clone.transform.forward * 100);
        }
        else if (gun2.activeInHierarchy && int.Parse(GameObject.Find("Gun2Ammo").guiText.text) > 0)
        {
            
            
            gun2.audio.Play();
            Gun2DecrementBullet();
            Zoom sniper = GameObject.Find("Zoom").GetComponent<Zoom>();

            if (sniper.sniperMode)
                sniper.SetCameraToDefault();

            GameObject clone = Instantiate(snipperBullet, bulletPos2.position, gun2.transform.rotation) as GameObject;
            // After the -90 degree turn about y, the clone's forward points along the gun's left.
            // Pushing along -forward therefore sends the bullet along the gun's right, the
            // direction GunRaycast aims Gun2's ray.
            clone.transform.Rotate(0, -90, 0);
            clone.rigidbody.AddForce(-clone.transform.forward * 100);
            
            
        }
    }
}
