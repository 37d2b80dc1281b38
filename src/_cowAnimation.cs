/*
 * Plays a random idle activity on the cow's animator every two to ten seconds while the cow is
 * awake, and exposes the attack and walk triggers. Activities come from the data list without
 * repeats until every entry has been used. This works by swapping each pick to the end of the
 * unused part of the list.
 */
using UnityEngine;
using System.Collections.Generic;
using System;


public class _cowAnimation : MonoBehaviour
{
    public enum cowActivity
    {
        Idle2,
        Idle3,
        Wash,
        Eat,
        Shake,
        Lie
    }

    public bool isSleeping;

    public List<cowActivity> data;

    private int currentItem;

    private System.Random random = new System.Random();
    private int currentPosition = -1;

    // timing
    private float timer;
    private float maxTime;

    /// <summary>
    /// Random idles play only while this is true; _cow sets it false for a sleeping cow.
    /// </summary>
    [System.NonSerialized] public bool awoken = true;

    public Animator cowAnimator;  

    public int Size
    {
        get { return data.Count; }
    }

    void Awake()
    {
        // Everything up to this index is still unused in the current cycle.
        currentPosition = Size - 1;

        timer = 0f;
        SetRandomTime();

        cowAnimator = GetComponent<Animator>();
    }

    void Update()
    {
        if (!awoken)
            return;
         timer += Time.deltaTime;


        if (timer > maxTime)
        {
            int index = Next();
            // Casting back to the enum and appending an empty string gives the activity's name,
            // for example Wash, which is used as the trigger name.
            string activity = (cowActivity)index + "";
            cowAnimator.SetTrigger(activity);

            timer = 0f;
            SetRandomTime();
        }
    }




    public int Next()
    {
        // Index 0 is the last unused entry, so it is returned and a new cycle starts. Example with
        // 3 entries: calls at positions 2 and 1 draw random picks, then the third call returns
        // data[0], so each entry plays once.
        if (currentPosition < 1)
        {
            currentPosition = Size - 1;
            currentItem = (int)data[0];
            return currentItem;
        }

        // Picks among the indices below currentPosition. The pick is then swapped into
        // currentPosition so it is excluded for the rest of the cycle.
        var index = random.Next(currentPosition);
        currentItem = (int)data[index];
        data[index] = data[currentPosition];
        data[currentPosition] = (cowActivity)currentItem;
        currentPosition--;
        return currentItem;
    }


    public void PlayAttack()
    {
        cowAnimator.SetTrigger("Attack");
    }

    public void PlayWalk()
    {
        cowAnimator.SetTrigger("Walk");
    }

    void SetRandomTime()
    {
        maxTime = UnityEngine.Random.Range(2f, 10f);
    }

}  // class
