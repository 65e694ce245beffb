/*
 * Level select. A tap becomes a world point tested with a zero-length 2D raycast. The hit
 * collider's tag, which must parse as an integer, is saved as "StartLevelId" before scene 3 loads.
 */
using UnityEngine;
using System.Collections;

public class Ring : MonoBehaviour {

    	// Update is called once per frame
	void Update () {
        if (Input.GetMouseButtonDown(0))
        {
            RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);
            if (hit.collider != null)
            {
                int startLevel = int.Parse(hit.collider.gameObject.tag);
                PlayerPrefs.SetInt("StartLevelId", startLevel);
                StartCoroutine(Load());
                Application.LoadLevel(3);
             }
        }

	}

    IEnumerator Load()
    {
        Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Large);
        Handheld.StartActivityIndicator();
        yield return new WaitForSeconds(0.0f);
    }
}
