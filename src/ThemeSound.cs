/*
 * Plays the attached audio source as soon as the object starts.
 */
using UnityEngine;

public class ThemeSound : MonoBehaviour
{

	void Start ()
	{
		audio.Play ();
	}
}
