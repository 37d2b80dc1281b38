/*
 * Reads the keyboard each frame to drive the menus held by _menuSystem.Instance. Escape performs
 * the back or quit action for the current screen, and a key press moves on from the level begin,
 * level complete and level fail screens. The disabled flag is switched by
 * _hazardMessageSystem.SetupMessage while a hint is shown.
 */
using UnityEngine;

public class _input : MonoBehaviour
{
    public KeyCode dismountQuad;
    public KeyCode skipLevel;
    public KeyCode fillHealth;
    public KeyCode restartLevel;
    public bool disabled;
    private void Start()
    {
        // Start replaces any key codes set in the inspector.
        this.dismountQuad = KeyCode.Space;
        this.skipLevel = KeyCode.Alpha1;
        this.fillHealth = KeyCode.Alpha2;
        this.restartLevel = KeyCode.Alpha3;
        this.disabled = false;
    }

    private void Update()
    {
        // anyKeyDown covers keyboard keys and mouse buttons pressed this frame.
        bool anyKeyDown = Input.anyKeyDown;
        // Arrow keys and the left mouse button are left out here, so they advance only the
        // level-begin screen, not the complete or fail screens.
        bool anyKeyButArrowsDown = anyKeyDown && !Input.GetKeyDown(KeyCode.UpArrow) && !Input.GetKeyDown(KeyCode.DownArrow) && !Input.GetKeyDown(KeyCode.LeftArrow) && !Input.GetKeyDown(KeyCode.RightArrow) && !Input.GetKeyDown(KeyCode.Mouse0);
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            switch (_menuSystem.Instance.current)
            {
                case _menuSystem.menuScreen.start:
                    Application.Quit();
                    break;
                case _menuSystem.menuScreen.HUD:
                    _menuSystem.Instance.PauseButtonClicked();
                    break;
                case _menuSystem.menuScreen.pause:
                    _menuSystem.Instance.PauseQuitButtonClicked();
                    break;
                case _menuSystem.menuScreen.quitConfirm:
                    _menuSystem.Instance.QuitConfirmQuitClicked();
                    break;
                case _menuSystem.menuScreen.credits:
                    _menuSystem.Instance.CreditsDoneClicked();
                    break;
                case _menuSystem.menuScreen.forParents:
                    // On the first parents screen, Escape calls Next and then Done in the same
                    // frame.
                    _menuSystem.Instance.ParentsNextClicked();
                    _menuSystem.Instance.ParentsDoneClicked();
                    break;
                case _menuSystem.menuScreen.forParents2:
                    _menuSystem.Instance.ParentsDoneClicked();
                    break;
            }
        }

        if (Input.GetKeyDown(skipLevel))
        {
        }
        else if (Input.GetKeyDown(fillHealth))
        {
        }
        else if (Input.GetKeyDown(restartLevel))
        {
        }

        if (anyKeyDown && _menuSystem.Instance.current == _menuSystem.menuScreen.levelBegin)
        {
            _menuSystem.Instance.LevelBeginContinue();
        }
        else if (anyKeyButArrowsDown && _menuSystem.Instance.current == _menuSystem.menuScreen.levelComplete)
        {
            _menuSystem.Instance.LevelCompleteContinue();
        }
        if (anyKeyButArrowsDown && _menuSystem.Instance.current == _menuSystem.menuScreen.levelFail)
        {
            _menuSystem.Instance.LevelFailContinue();
        }
    }
    public void ClearHintMessage()
    {
        GameObject gameLogic = GameObject.FindGameObjectWithTag("gameLogic");
        gameLogic.GetComponent<_hazardMessageSystem>().ClearHelpMessage();
        // SetupMessage(false) also hides any hazard banner and clears helpMessageDisplaying.
        gameLogic.GetComponent<_hazardMessageSystem>().SetupMessage(false);	// Enable input
    }
}
