/*
 * Replaces every _cow in the scene with a fresh CowPrefab instance, run from the component's
 * context menu. Each new cow takes the old one's parent, position, rotation and waypoints.
 * References to the old cow in _level, _invisibleWall, _paddockCowsManager and _feedOutHay arrays
 * are then pointed at the replacement.
 */
using UnityEngine;

public class PrefabFixer : MonoBehaviour 
{
	public GameObject CowPrefab;

	[ContextMenu ("Fix All")]
	public void FixAll ()
	{
		foreach (_cow cow in FindObjectsOfType <_cow>())
		{
			GameObject newGO = Instantiate (CowPrefab);
			// Instantiate appends "(Clone)" to the name, so stripping it keeps the prefab's plain
			// name.
			newGO.name = newGO.name.Replace ("(Clone)", string.Empty);
			newGO.transform.parent = cow.transform.parent;
			newGO.transform.position = cow.transform.position;
			newGO.transform.rotation = cow.transform.rotation;
			newGO.GetComponent <_aiCowMoving> ().waypoints = cow.GetComponent <_aiCowMoving> ().waypoints;

			foreach (_level level in FindObjectsOfType <_level>())
			{
				for (int i = 0; i < level.hazards.Length; i++)
				{
					if (level.hazards [i] == cow.gameObject)
						level.hazards [i] = newGO;
				}
				for (int i = 0; i < level.Additional.Length; i++)
				{
					if (level.Additional [i].GameObject == cow.gameObject)
						level.Additional [i].GameObject = newGO;
				}
			}

			foreach (_invisibleWall wall in FindObjectsOfType <_invisibleWall>())
			{
				for (int i = 0; i < wall.objectsToIgnore.Length; i++)
				{
					// Walls list Colliders rather than GameObjects, so the match is made on each
					// cow's Collider.
					if (wall.objectsToIgnore [i] == cow.GetComponent <Collider> ())
						wall.objectsToIgnore [i] = newGO.GetComponent <Collider> ();
				}
			}

			foreach (_paddockCowsManager manager in FindObjectsOfType <_paddockCowsManager>())
			{
				for (int i = 0; i < manager.cows.Length; i++)
				{
					if (manager.cows [i] == cow.gameObject)
						manager.cows [i] = newGO;
				}
			}

			foreach (_feedOutHay hay in FindObjectsOfType <_feedOutHay>())
			{
				for (int i = 0; i < hay.cows.Length; i++)
				{
					if (hay.cows [i] == cow.gameObject)
						hay.cows [i] = newGO;
				}
			}

			// The old cow is destroyed only after every reference has been redirected, since the
			// comparisons above need it to exist.
			DestroyImmediate (cow.gameObject);
		}
	}
}
