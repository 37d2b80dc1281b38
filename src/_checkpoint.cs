/*
 * A Unity checkpoint component. When a player, quad or tractor collider enters it, it switches its
 * completion objects on or off, plays a sound and reports the hit to _game.Instance.CheckpointHit.
 * A hazard counter can hold a checkpoint back: each HazardFixed call lowers it, and at zero it
 * shows a hint, sets requirementsMet and calls Activate. Activate and Deactivate switch this
 * object and its AdditionalCheckpoints on or off. Deactivate also puts the counter back to the
 * total captured in Awake.
 */
using System;
using UnityEngine;

public class _checkpoint : MonoBehaviour
{

    public bool requirementsMet;
    public int totalNumHazardsToFix = 0;
    public int numHazardsToFix = 0;
    public bool deferHazards = false;
    [NonSerialized]
    public int levelID;
    public bool turnGreen;
    public bool isItem = false;
    public string hintMessage;
    public string afterHazardsFixedMessage;
    public bool displayAfterAvailable;
    public _hazardMessageSystem.hintMessageIcon icon;
    public _hazardMessageSystem.hintMessageIcon afterIcon;
    public GameObject[] AdditionalCheckpoints;

    public bool DestroyMessageAfterHazardsFixed = false;
    public bool TriggerNextAfterClearingHazards = false;
    public bool VehicleRequired;

    public GameObject[] EnableOnComplete;
    public GameObject[] DisableOnComplete;
    /// <summary>
    /// Activate and Deactivate call Awake directly, sometimes before Unity does on an inactive
    /// object, so this flag makes the setup run once. A second run would overwrite
    /// totalNumHazardsToFix with an already lowered count.
    /// </summary>
    bool awoken = false;
    void Awake()
    {
        if (awoken)
            return;

        awoken = true;
        if (isItem && GetComponent<_item>() == null)
            Debug.LogError("This checkpoint is missing it's item", gameObject);
        // Keeps the configured count so Deactivate can put numHazardsToFix back to it.
        totalNumHazardsToFix = numHazardsToFix;
        if (requirementsMet)
            Activate();
    }

    // Update is called once per frame
    void Update()
    {
        ChildUpdate();
    }

    public virtual void ChildUpdate()
    {
        
    }
    public virtual void Activate()
    {
        // Runs setup first so the hazard total is captured before this object is enabled.
        Awake();
        gameObject.SetActive(true);
        if (turnGreen)
            gameObject.GetComponent<Renderer>().material.color = Color.green;

        // Additional checkpoints are enabled only when no vehicle is required, but Deactivate
        // disables them in every case.
        if (!VehicleRequired)
        {
            foreach (GameObject cp in AdditionalCheckpoints)
            {
                if (cp == null)
                {
                    Debug.LogWarning("Missing additional checkpoint", this);
                    continue;
                }
                cp.SetActive(true);
            }
        }
        AdditionalActivate();

    }

    public virtual void Deactivate()
    {
        Awake();
        if (turnGreen)
            gameObject.GetComponent<Renderer>().material.color = Color.white;
        gameObject.SetActive(false);
        foreach (GameObject cp in AdditionalCheckpoints)
        {
            if (cp == null)
            {
                Debug.LogWarning("Missing additional checkpoint", this);
                continue;
            }
            cp.SetActive(false);
        }
        // Resets the count so the hazards must be fixed again after reactivation.
        numHazardsToFix = totalNumHazardsToFix;
        AdditionalDeactivate();
    }

    public virtual void AdditionalDeactivate()
    {

    }

    public void HazardFixed()
    {
        if (deferHazards)
        {
            // For a deferred checkpoint, the fix goes to the first later entry in
            // _level.Current.Checkpoints whose deferHazards is false. For example, with A and B
            // deferred and C not, a fix reported on A lowers C's count. If no such entry follows,
            // this checkpoint counts the fix itself.
            bool found = false;
            foreach (var cp in _level.Current.Checkpoints)
            {
                if (found && !cp.Checkpoint.deferHazards)
                {
                    cp.Checkpoint.HazardFixed();
                    return;
                }
                if (cp.Checkpoint == this)
                    found = true;
            }
        }

        numHazardsToFix--;
        // A starting count of 2 needs two calls before completion.
        if (numHazardsToFix <= 0)
        {
            GameObject logic = GameObject.FindGameObjectWithTag("gameLogic");
            _hazardMessageSystem ms = logic.GetComponent<_hazardMessageSystem>();
            if (DestroyMessageAfterHazardsFixed)
                ms.ResetHintMessage();
            // The after-fix message replaces the hint only when DestroyMessageAfterHazardsFixed is
            // set. Otherwise the original hint is shown again if displayAfterAvailable is set.
            if (DestroyMessageAfterHazardsFixed && afterHazardsFixedMessage.Length > 0)
                ms.DisplayHelpMessage(afterHazardsFixedMessage, afterIcon);
            else if (hintMessage.Length > 0 && displayAfterAvailable)
                ms.DisplayHelpMessage(hintMessage, icon);
            requirementsMet = true;
            Activate(); //change color and enable/disable additional checkpoints

            // Moves on without awarding points, because the player did not reach the trigger.
            if (TriggerNextAfterClearingHazards)
                DoNext(false);
        }
    }

    void OnTriggerEnter(Collider other)
    {
        TriggerResponse(other);
    }

    public virtual void TriggerResponse(Collider other)
    {
        if (other.CompareTag("mainPlayer") || other.CompareTag("quad") || other.CompareTag("tractor"))
        {
            DoNext();
        }
    }
    void DoNext(bool awardPoints = true)
    {
        foreach (var go in EnableOnComplete)
        {
            go.SetActive(true);
        }
        foreach (var go in DisableOnComplete)
        {
            go.SetActive(false);
        }
        GameObject soundLogic = GameObject.FindGameObjectWithTag("audio");
        soundLogic.GetComponent<_soundfx>().PlaySoundEffect(_soundfx.soundFXType.checkpoint);
        // AdditionalActions runs only when CheckpointHit returns true.
        bool nextLevelSection = _game.Instance.CheckpointHit(this, awardPoints);
        if (nextLevelSection)
            AdditionalActions();
    }

    public virtual void AdditionalActions ()
    {

    }

    public virtual void AdditionalActivate ()
    {
        
    }

    public void Destroy ()
    {
        gameObject.SetActive(false);
    }

    public static _checkpoint Current
    {
        get
        {
            // Returns null once currentCheckpoint reaches the array length, that is, past the last
            // checkpoint.
            if (_level.Current.Checkpoints.Length <= _level.Current.currentCheckpoint)
                return null;
            return _level.Current.Checkpoints[_level.Current.currentCheckpoint].Checkpoint;
        }
    }
}
