/*
 * Shows a level's number and begin message on two UI Text components. Start caches and blanks both
 * texts, so DisplayLevelBeginMessage must be called after Start or the cached Text references are
 * still unset.
 */
using UnityEngine;
using UnityEngine.UI;

public class _levelScreen : MonoBehaviour
{	
	public GameObject	levelNumObject;
	public GameObject	levelMessageObject;

	Text				levelNumText;
	Text				levelMessageText;

	// Use this for initialization
	void Start ()
	{
		levelNumText = levelNumObject.GetComponent<Text>();
		levelMessageText = levelMessageObject.GetComponent<Text>();

		levelNumText.text = string.Empty;
		levelMessageText.text = string.Empty;
	}

	public void	DisplayLevelBeginMessage(int _levelNum)
	{
		levelMessageText.text = _game.Instance.levels[_levelNum].LevelBeginMessage;
        // Free-roaming levels get a fixed label, otherwise level 3 shows "Level 3".
        if (_game.Instance.levels[_levelNum].IsFreeRoamingLevel)
        {
            levelNumText.text = "Free Roaming";
        }
        else
        {
		    levelNumText.text = "Level " + _levelNum.ToString ();
        }
	}
}
