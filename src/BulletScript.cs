/*
 * A fired bullet removes itself two seconds after Start, or on its first collision, where it also
 * spawns particleEffect at its position. isBulletDestroy stops the timed removal once a hit has
 * already destroyed it.
 */
using UnityEngine;

public class BulletScript : MonoBehaviour {

    public static int enemyCount;
    public GameObject particleEffect;
    private bool isBulletDestroy;
	// Use this for initialization
	void Start () {
        isBulletDestroy = false;
        Invoke("DestroyBullet", 2.0f);
	}

    void DestroyBullet()
    {
        if (!isBulletDestroy)
        {
      
            Destroy(gameObject);
        }
    }

    void OnCollisionEnter(Collision coll)
    {
        isBulletDestroy = true;
        Instantiate(particleEffect, transform.position, Quaternion.identity);
        Destroy(gameObject);

    }
}
