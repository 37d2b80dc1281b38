using UnityEngine;

public class _sheepFoundCheckpoint : MonoBehaviour
{
    public _level levelLink;

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("quad"))
        {
            levelLink.LostSheepFound();
            gameObject.SetActive(false);
            
            GameObject audioLink = GameObject.FindGameObjectWithTag("audio"); 
            audioLink.GetComponent<_soundfx>().PlaySoundEffect(_soundfx.soundFXType.checkpoint);
          
            GameObject pointsLink = GameObject.FindGameObjectWithTag("gameLogic");
                pointsLink.GetComponent<_points>().AddPoints(transform.position);
        }
    }
}
