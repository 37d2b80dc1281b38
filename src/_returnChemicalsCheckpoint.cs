/*
 * A checkpoint whose extra activate and deactivate steps show and hide the linked chemicals
 * object.
 */
using UnityEngine;

public class _returnChemicalsCheckpoint : _checkpoint
{
    public GameObject chemicals;
    
    public override void AdditionalActions(){
        chemicals.SetActive(true);
    }

    public override void AdditionalDeactivate(){
        chemicals.SetActive(false);
    }
}
