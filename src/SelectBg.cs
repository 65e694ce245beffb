using UnityEngine;

public class SelectBg : MonoBehaviour {

    public GameObject[] ring;
    
    private int ringId;

	// Use this for initialization
	void Awake () {
        
        ringId = Mathf.Min(PlayerPrefs.GetInt("ring"), ring.Length - 1);
        for (int i = 0; i < ring.Length; i++)
        {
            ring[i].SetActive(false);
        }
        // Rings 0 up to the stored "ring" value are shown, all of them once it passes the last
        // ring.
        for (int i = ringId; i >= 0; i--)
        {
            ring[i].SetActive(true);
        }
	}
	
	// Update is called once per frame
	void Update () {
        // Only the highest unlocked ring spins, at 100 degrees per second.
        ring[ringId].transform.Rotate(0, 0, 100 * Time.deltaTime, Space.World);
	}
}
