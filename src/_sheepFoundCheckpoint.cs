using UnityEngine;

public class _sheepFoundCheckpoint : MonoBehaviour
{
    public _level levelLink;

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("quad"))
        {
            gameObject.SetActive(false);
            
            GameObject audioLink = GameObject.FindGameObjectWithTag("audio"); 
            audioLink.GetComponent<_soundfx>().PlaySoundEffect(_soundfx.soundFXType.checkpoint);
          
            GameObject pointsLink = GameObject.FindGameObjectWithTag("gameLogic");
                pointsLink.GetComponent<_points>().AddPoints(transform.position);
            // Points first, so the last sheep's are in the points that level complete saves and reports.
            levelLink.LostSheepFound();
        }
    }
}
