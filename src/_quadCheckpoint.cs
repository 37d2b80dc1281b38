/*
 * A checkpoint that fires TriggerResponse on the first collision passed to Collided after each
 * Activate, and only when it is this level's checkpoint.
 */
using UnityEngine;

public class _quadCheckpoint : _checkpoint
{
    public bool isCheckpointForLevel;
    public bool hasBeenHit;

    public override void Activate(){
        hasBeenHit = false;
        
    }

    public override void Deactivate(){

    }

    public void Collided(Collision other){
        if (isCheckpointForLevel && !hasBeenHit){
            hasBeenHit = true;
            

            TriggerResponse(other.collider);
        }
    }

}
