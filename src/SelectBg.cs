using UnityEngine;

public class SelectBg : MonoBehaviour {

    public GameObject[] ring;
    
    private int ringId;

	// Use this for initialization
	void Awake () {
        
        ringId = PlayerPrefs.GetInt("ring");
        for (int i = 0; i < ring.Length; i++)
        {
            ring[i].SetActive(false);
        }
        // Rings 0 up to the stored "ring" value are shown. The loop indexes ring directly, so the
        // value must stay below ring.Length.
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
