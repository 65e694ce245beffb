using UnityEngine;

public class Levels : MonoBehaviour
{
    public GameObject[] levels;
	
    void Start()
    {
        int startLevel = PlayerPrefs.GetInt("StartLevelId");
        // StartLevelId is used directly as an index and is 0 when never set.
        levels[startLevel].SetActive(true);
    }
}
