using UnityEngine;

public class Levels : MonoBehaviour
{
    public GameObject[] levels;
	
    void Start()
    {
        int startLevel = PlayerPrefs.GetInt("StartLevelId");
        // StartLevelId is 0 when never set. "Next level" after the last level stores one past it,
        // which replays the last level.
        levels[Mathf.Min(startLevel, levels.Length - 1)].SetActive(true);
    }
}
