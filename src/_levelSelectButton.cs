/*
 * Drives one level-select button that stays locked until the saved max level reaches its number.
 * Awake reads the level's data and wires the click handler, and Refresh recomputes the lock from
 * PlayerPrefs and updates the material, description and visibility.
 */
using UnityEngine;
using UnityEngine.UI;


public class _levelSelectButton : MonoBehaviour
{
    public int LevelNumID = 1;
    public Button Button;
    public Text Title;
    public Text Description;
    public Image Image;

    bool isDisabled;
    bool freeRoamingLevel;

    public void Refresh()
    {
        // With no saved value the max counts as 1, so only level 1 is open.
        isDisabled = PlayerPrefs.GetInt(_game.MaxLevelKey, 1) < LevelNumID;

        Image.material = isDisabled ? _menuSystem.Instance.LevelUnavailable : _menuSystem.Instance.LevelAvailable;
        Description.enabled = !isDisabled;

        if (freeRoamingLevel)
        {
            // Locked free-roaming buttons are hidden instead of shown greyed out.
            gameObject.SetActive(!isDisabled);
        }
        else
        {
            Title.text = "Level " + LevelNumID; 
        }
    }

    void Awake()
    {
        freeRoamingLevel = _game.Instance.levels[LevelNumID].IsFreeRoamingLevel;

        Description.text = _game.Instance.levels[LevelNumID].LevelBeginMessage;

        Button.onClick.AddListener(() =>
        {
            // Locked buttons still receive clicks, so the handler ignores them here.
            if (isDisabled)
                return;

            _menuSystem.Instance.LevelChosen(LevelNumID);
        });

        // Level N uses image N-1, clamped to the last image when levels outnumber images.
        Image.sprite = _menuSystem.Instance.levelSelectImages[Mathf.Min(LevelNumID - 1, _menuSystem.Instance.levelSelectImages.Length - 1)];
    }
}
