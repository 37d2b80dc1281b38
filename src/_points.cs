/*
 * Keeps the player's points total, shows it in a text label and its shadow, and saves it with
 * PlayerPrefs. AddPoints raises a pending total and plays a sparkle effect where the points were
 * scored, and Update copies the pending total to the labels shortly after. SetPoints commits a
 * change straight to both totals, clamps at zero, clears the per-level tally and saves; level
 * start and restart settle the score this way. Points from AddPoints reach PlayerPrefs only at the
 * next SetPoints.
 */
using UnityEngine;
using UnityEngine.UI;

public class _points : MonoBehaviour
{
    const string PointsKey = "points";
    public int pointsIncrease;

    public GameObject textObject, shadowObject, pointsFX;
    public int currentPoints;
    /// <summary>
    /// The target total. currentPoints is what the labels show, and it catches up to this value.
    /// </summary>
    int newPointsNum;

    public int pointsEarntInLevel;

    float speedOfTicking, tickTimer;
    public float maxTickTime;

    float pointsAnimTimer, pointsAnimLength;
    bool animPlaying;
	// Use this for initialization
	void Start ()
    {
        currentPoints = PlayerPrefs.GetInt(PointsKey, 0);
        newPointsNum = currentPoints;
        pointsEarntInLevel = 0;

        maxTickTime = 0.02f;
        tickTimer = 0;

        pointsAnimTimer = 0;
        pointsAnimLength = 2;
        animPlaying = false;

        textObject.GetComponent<Text>().text = currentPoints.ToString();
        shadowObject.GetComponent<Text>().text = currentPoints.ToString();
	}
	
	// Update is called once per frame
	void Update ()
    {
        // The display jumps straight to the target once maxTickTime (0.02 s) has passed, rather
        // than counting up point by point.
        if (currentPoints != newPointsNum)
        {
            tickTimer += Time.deltaTime;
            if (tickTimer >= maxTickTime)
            {
                tickTimer = 0;
                UpdatePoints();
            }
        }

        if (animPlaying)
        {
            pointsAnimTimer += Time.deltaTime;
            if (pointsAnimTimer >= pointsAnimLength)
            {
                animPlaying = false;
                pointsAnimTimer = 0;
            }
        }
	}

    void UpdatePoints()
    {
        currentPoints = newPointsNum;
        textObject.GetComponent<Text>().text = currentPoints.ToString();
        shadowObject.GetComponent<Text>().text = currentPoints.ToString();
    }

    public void AddPoints(Vector3 position)
    {
        if (animPlaying)
        {
            pointsAnimTimer = 0;
        }
        else
        {
            animPlaying = true;
        }
        // pointsEarntInLevel tracks the same amount so that a restart can take it back.
        newPointsNum += pointsIncrease;
        pointsEarntInLevel += pointsIncrease;
        pointsFX.SetActive(true);
        pointsFX.transform.position = position + Vector3.down;
        ParticleSystem[] sparkles = pointsFX.transform.GetComponentsInChildren<ParticleSystem>();
        foreach(ParticleSystem fx in sparkles)
        {
            fx.Stop();
            fx.Play();
        }
        // Cancelling earlier hide coroutines keeps the effect visible for a full second after the
        // latest award.
        StopAllCoroutines();
        StartCoroutine(_game.hideAfterSeconds(1f, pointsFX));
    }

    public void LevelStarted(){
        SetPoints(0);
    }

    /// <summary>
    /// Example: with 50 saved before the level and 20 earned in it, the total is 70. SetPoints(-20)
    /// brings it back to 50 and saves.
    /// </summary>
    public void LevelRestarted(){
        // remove all the points earnt in this level
        // a handy little method thanks to my ingenious int selector system
        SetPoints(-pointsEarntInLevel);
    }

    /// <summary>
    /// The argument is added to the total, not assigned. A result below zero is clamped to 0 in
    /// both totals.
    /// </summary>
    public void SetPoints(int _increment){
        newPointsNum += _increment;
        currentPoints = newPointsNum;
        if (currentPoints < 0)
        {
            currentPoints = 0;
            newPointsNum = 0;
        }

        textObject.GetComponent<Text>().text = currentPoints.ToString();
        shadowObject.GetComponent<Text>().text = currentPoints.ToString();
        pointsEarntInLevel = 0;
        PlayerPrefs.SetInt(PointsKey, currentPoints);
        PlayerPrefs.Save();
    }
}
