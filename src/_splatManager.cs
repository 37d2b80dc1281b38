/*
 * Pools cowpat splat images. PlaySplat shows a random hidden one. Update returns a splat to the
 * pool once its CanvasRenderer alpha reaches exactly 0, restoring full alpha so it can be shown
 * again. When every splat is already showing, PlaySplat does nothing.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class _splatManager : MonoBehaviour {

public GameObject[] cowpats;
List<GameObject> undrawnSplats, drawnSplats;


	// Use this for initialization
	void Start () {
		drawnSplats = new List<GameObject>();
		undrawnSplats = new List<GameObject>();

		foreach (GameObject cowpat in cowpats){
			cowpat.SetActive(false);
			undrawnSplats.Add(cowpat);
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (drawnSplats.Count > 0)
		{ 
			// Finished splats are collected first and removed after the loop, because a List
			// cannot be changed while foreach walks it.
			List<GameObject> removedSplat = new List<GameObject>();
			foreach (GameObject cowpat in drawnSplats){
				CanvasRenderer cr = cowpat.GetComponent<CanvasRenderer>();
				
				if (cr.GetColor().a == 0)
				{
					cowpat.SetActive(false);
					Color current = cr.GetColor();
					// Alpha is restored on both the renderer and the RawImage.
					current.a = 1;
					cr.SetColor(current);

					RawImage image = cowpat.GetComponent<RawImage>();
					image.color = current;
					
					removedSplat.Add(cowpat);
					undrawnSplats.Add(cowpat);
				}
			}

			foreach(GameObject cowpat in removedSplat){
				drawnSplats.Remove(cowpat);
			}
		}
	}

    public void PlaySplat()
    {
		if (undrawnSplats.Count > 0){
			int index = Random.Range(0, undrawnSplats.Count);

			GameObject splat = undrawnSplats[index];
			splat.SetActive(true);
			undrawnSplats.Remove(splat);
			drawnSplats.Add(splat);
		}
    }
}
