/*
 * Plays random idle animations on a sheep at random intervals of 2 to 10 seconds. Next draws from
 * data like a shuffled bag, so each entry is used once per round. Each chosen enum name is fired
 * as the Animator trigger of the same name.
 */
using UnityEngine;
using System.Collections.Generic;

public class _sheepAnimation : MonoBehaviour
{
    public List<sheepActivity> data;

    public enum sheepActivity {
        Idle2 = 0,
        Idle3 = 1,
        Eat = 2,
        Shake = 3
    }

    public int Size{
        get {return data.Count;}
    }

    private int currentItem;
    private System.Random random = new System.Random();
    private int currentPosition = -1 ;

    float timer, maxTime;

    Animator sheepAnimator;

    void Start(){
        currentPosition = Size-1;

        timer = 0;
        SetRandomTime();

        sheepAnimator = GetComponent<Animator>();
    }
    void Update(){
        timer+= Time.deltaTime;
        if (timer > maxTime){
            //perform random animation
            int item = Next();
            string activity = ((sheepActivity)item).ToString();

            sheepAnimator.SetTrigger(activity);

            timer = 0;
            SetRandomTime();
        }
    }
    /// <summary>
    /// Swaps a random entry from below currentPosition into that slot, then steps the position
    /// down. At position 0 it returns data[0] and starts a new round. Example with 4 entries:
    /// positions 3, 2 and 1 each take one of the entries still below them, and data[0] is the one
    /// left, so a round yields all four.
    /// </summary>
    public int Next()
    {
        if (currentPosition < 1)
        {
            currentPosition = Size-1;
            currentItem = (int)data[0];
            return currentItem;
        }
        int index = random.Next(currentPosition);
        currentItem = (int)data[index];
        data[index] = data[currentPosition];
        data[currentPosition] = (sheepActivity)currentItem;
        currentPosition --;
        
        return currentItem;
    }

    void SetRandomTime(){
        maxTime = Random.Range(2f, 10f); // seconds
    }

}
