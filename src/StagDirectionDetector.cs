/*
 * Ends the game or respawns an animal when something enters this trigger. Bullets are ignored. A
 * stag or rabbit reaching the trigger under Level8, Level9 or Level10 sets the shared static
 * isGameOver flag, which Timer reads to show the game-over dialog. Any other stag or rabbit is
 * destroyed and replaced by a new one of the same kind at instancePos. The replacement is parented
 * under the first active level object, and its speed and name depend on that object's index.
 */
using UnityEngine;
using System;


public class StagDirectionDetector : MonoBehaviour
{

	public GameObject  agent;
	public GameObject  rabbitAgent;
	public Transform instancePos;
	public GameObject[] instanceParent;
	/// <summary>
	/// Static, so every detector and the Timer share one value; this class only ever sets it to
	/// true.
	/// </summary>
	public static bool isGameOver = false;

	void  OnTriggerEnter ( Collider  coll  ){

	
		if (coll.collider.gameObject.tag == "bullet" || coll.collider.gameObject.tag == "snipperbullet") {
		
			return;
		}
		// The level is read from the parent of the entering object, so an object with no parent
		// makes this throw.
		string levelname = coll.collider.gameObject.transform.parent.gameObject.name;
		// Level8 ends only for stags, Level9 only for rabbits and Level10 for either; every other
		// case falls through to the respawn below.
		if (levelname == "Level8" && coll.collider.gameObject.tag == "agent") {

			isGameOver = true;

			return;

		} else if (levelname == "Level9" && coll.collider.gameObject.tag == "rabbitagent") {
			isGameOver = true;

			return;
		} else if (levelname == "Level10") {

			if (coll.collider.gameObject.tag == "rabbitagent" || coll.collider.gameObject.tag == "agent") {
				isGameOver = true;

				return;
			}
	

		}
		// For example, a rabbit entering under Level8 does not end the game and is respawned here.
		if (coll.collider.gameObject.tag == "agent") {

			CreateNewAnimal (coll.gameObject, agent, instanceParent, instancePos);
		
		} else if (coll.collider.gameObject.tag == "rabbitagent") {

			CreateNewAnimal (coll.gameObject, rabbitAgent, instanceParent, instancePos);
		}
		
	
		}

		/// <summary>
		/// Static so it can be called without a detector instance. An empty instanceParent array
		/// makes the parent lookup throw, and objects not tagged agent or rabbitagent are left
		/// untouched.
		/// </summary>
		public static void CreateNewAnimal (GameObject destroyedOject, GameObject agent, GameObject[] instanceParent, Transform instancePos)
		{
	
			// If no entry in instanceParent is active, levelIndex stays 0 and the new animal goes
			// under the first parent.
			int levelIndex = 0;
		
			// The array order decides the level: the first active entry wins.
			for (int i = 0; i < instanceParent.Length; i++) {
			
				if (instanceParent [i].activeInHierarchy) {
				
					levelIndex = i;
					break;
				}
			}
		
			if (destroyedOject.tag == "agent" || destroyedOject.tag == "rabbitagent") {
				Destroy (destroyedOject);
				GameObject newagent = Instantiate (agent, instancePos.position, instancePos.rotation)as GameObject;
				newagent.transform.parent = instanceParent [levelIndex].transform;
				int distinctNumber = 0;
				// Level index 0 keeps the prefab's speed. For example, index 2 with 3 gives 140 and
				// index 3 with 4 gives 480.
				if (levelIndex == 1) {
					// Level index 1 draws a number only for the name (0 or 1) and leaves the speed
					// unchanged.
					distinctNumber = UnityEngine.Random.Range (0, 2);
				} else if (levelIndex == 2) {
					distinctNumber = UnityEngine.Random.Range (0, 5);
					newagent.GetComponent<NavMeshAgent> ().speed = 80 + 20 * distinctNumber;
					newagent.GetComponent<NavMeshAgent> ().acceleration = 80 + 20 * distinctNumber;
			
				} else if (levelIndex == 3) {
					distinctNumber = UnityEngine.Random.Range (0, 5);
					newagent.GetComponent<NavMeshAgent> ().speed = 80 + 100 * distinctNumber;
					newagent.GetComponent<NavMeshAgent> ().acceleration = 80 + 100 * distinctNumber;
				} else if (levelIndex == 4) {
					distinctNumber = UnityEngine.Random.Range (0, 5);
					newagent.GetComponent<NavMeshAgent> ().speed = 200;
					newagent.GetComponent<NavMeshAgent> ().acceleration = 200;
				}
				else if (levelIndex == 5) {
					// Random.Range with ints excludes its upper bound, so this gives 0 to 5 and
					// speeds from 150 to 200.
					distinctNumber = UnityEngine.Random.Range (0, 6);
					newagent.GetComponent<NavMeshAgent> ().speed = 150 + 10 * distinctNumber;
					newagent.GetComponent<NavMeshAgent> ().acceleration = 150 + 10 * distinctNumber;
				}
				else if (levelIndex == 6) {
					distinctNumber = UnityEngine.Random.Range (0, 6);
					newagent.GetComponent<NavMeshAgent> ().speed = 150 + 10 * distinctNumber;
					newagent.GetComponent<NavMeshAgent> ().acceleration = 150 + 10 * distinctNumber;
				}
				else if (levelIndex == 7||levelIndex==8||levelIndex==9||levelIndex==10) {
					// Indexes above 10 fall through every branch, so they keep the prefab's speed
					// and get the name suffix 0.
					distinctNumber = UnityEngine.Random.Range (0, 7);
					newagent.GetComponent<NavMeshAgent> ().speed = 220;
					newagent.GetComponent<NavMeshAgent> ().acceleration = 220;
				}
			
			
				// The new animal keeps the kind of the one destroyed. Its name ends with
				// distinctNumber, which is always 0 when levelIndex is 0.
				if (destroyedOject.tag == "rabbitagent") {
				
					newagent.name = "RabbitAgent" + distinctNumber;
					newagent.tag = "rabbitagent";
				}
				else
				{
					newagent.name = "StagAgent" + distinctNumber;
					newagent.tag = "agent";
				}
			}
		}
}
