/*
 * Shows two kinds of on-screen message: timed hazard banners and help hints that stay up until
 * cleared. Initialise must run first, since it caches the Text components, sets the four-second
 * banner time and empties the queued message that LeftScreen reads. While a menu screen is marked
 * as showing, banners are dropped and help hints go into a single queue slot that LeftScreen
 * replays. Help hints turn the _input component's disabled flag on through SetupMessage(true), and
 * SetupMessage(false) turns it off again.
 */
using UnityEngine;
using UnityEngine.UI;

public class _hazardMessageSystem : MonoBehaviour
{
    public GameObject uiHelpObject;
    public GameObject textHelpObject;
    public GameObject uiHazardObject;
    public GameObject textHazardObject;
    public RawImage iconRawImage;
    public Texture[] iconTextures;
    private Text uiHelpMessage;
    private Text uiHazardMessage;
    private bool messageDisplaying;
    private float messageDisplayTimer;
    private float maxMessageDisplayTime;
    public bool helpMessageDisplaying;
    private bool screenDisplaying;
    private string queuedMessage;
    private int queuedIcon;
    private int currentIcon;
    private string currentHelpMessage;
    public bool dontAppearOnBottomOfScreen;
    public string[] hazardMessages;

    /// <summary>
    /// Values index hazardMessages in declaration order, so that array needs an entry for each of
    /// the 26 values, from potholeTrip at 0 to injuredSheep at 25.
    /// </summary>
    public enum hazardMessageType
    {
        potholeTrip,
        potholeHit,
        quadCrash,
        quadCollision,
        quadRolled,
        bull,
        chemicals,
        cowpatSlip,
        electricFence,
        tractorFire,
        cowKickPlayer,
        cowKickQuad,
        gorse,
        quadNoHelmet,
        tractorRolled,
        waterCrash,
        waspSting,
        tractorDebris,
        deliveryVanHit,
        tractorBack,
        hoseTrip,
        stepTrip,
        pipeBurn,
        heavyLoad,
        injuredCow,
		injuredSheep,
    }

    /// <summary>
    /// Values index iconTextures, which needs all 13 entries in this order.
    /// </summary>
    public enum hintMessageIcon
    {
        defaultIcon,
        spade,
        hammer,
        chemicals,
        helmet,
        gloves,
        magnifyingGlass,
        cow,
        hose,
        padlock,
        quadbike,
        tractor,
        electric,
    }

    public void Initialise()
    {
        this.helpMessageDisplaying = false;
        this.messageDisplaying = false;
        this.messageDisplayTimer = 0f;
        this.maxMessageDisplayTime = 4f;
        this.uiHelpObject.SetActive(false);
        this.uiHazardObject.SetActive(false);
        this.uiHelpMessage = this.textHelpObject.GetComponent<Text>();
        this.uiHazardMessage = this.textHazardObject.GetComponent<Text>();
        this.queuedMessage = string.Empty;
        this.currentIcon = 0;
    }

    private void Update()
    {
        if (!this.messageDisplaying)
        {
            return;
        }
        this.messageDisplayTimer += Time.deltaTime;
        // The banner stays until the accumulated time passes maxMessageDisplayTime, which is 4
        // seconds as set by Initialise.
        if (this.messageDisplayTimer <= this.maxMessageDisplayTime)
        {
            return;
        }
        this.uiHazardMessage.text = string.Empty;
        this.uiHazardObject.SetActive(false);
        this.messageDisplayTimer = 0f;
        this.messageDisplaying = false;
    }

    public bool DisplayHazardMessage(_hazardMessageSystem.hazardMessageType _type)
    {
        // While a banner is already up, a new one is ignored and nothing is sent to Analytics.
        if (this.uiHazardObject.gameObject.active)
            return false;

        Analytics.gua.sendEventHit("Hazard encountered", _type.ToString(), null, -1);

        // Clears any banner state and turns input back on before the new banner is shown.
        this.SetupMessage(false);
        if (!this.screenDisplaying)
        {
            int index = (int)_type;
            this.uiHazardObject.SetActive(true);
            this.uiHazardMessage.text = this.hazardMessages[index];
            this.messageDisplaying = true;
            this.messageDisplayTimer = 0f;
        }

        // Both paths return false, so the check in _hoseTrip always goes on to ragdoll the player.
        return false;
    }

    public void ClearHazardMessage()
    {
        this.uiHazardObject.SetActive(false);
    }

    public void DisplayHelpMessage(string message, _hazardMessageSystem.hintMessageIcon _icon)
    {
        if (!this.screenDisplaying)
        {
            this.uiHelpObject.SetActive(true);
            this.uiHelpMessage.text = message;
            this.helpMessageDisplaying = true;
            this.SetupMessage(true);
            this.currentHelpMessage = message;
            this.currentIcon = (int)_icon;
            this.iconRawImage.texture = this.iconTextures[(int)_icon];
        }
        else
        {
            // Only one hint is held, and a later call replaces an earlier queued one.
            this.queuedMessage = message;
            this.queuedIcon = (int)_icon;
        }
    }

    public void SetupMessage(bool _setup)
    {
        GameObject gameLogic = GameObject.FindGameObjectWithTag("gameLogic");
        gameLogic.GetComponent<_input>().disabled = _setup;
        if (!_setup)
        {
            this.uiHazardMessage.text = string.Empty;
            this.uiHazardObject.SetActive(false);
            this.helpMessageDisplaying = false;
        }
    }

    public void MainMenuEntered()
    {
        this.screenDisplaying = true;
        this.messageDisplaying = false;
        this.messageDisplayTimer = 0f;
        // Saves the visible hint so LeftScreen can show it again; an empty text leaves nothing to
        // replay.
        this.queuedMessage = this.uiHelpMessage.text;
        this.queuedIcon = this.currentIcon;
        this.uiHelpObject.SetActive(false);
        this.uiHazardObject.SetActive(false);
    }

    public void EnteredScreen()
    {
        this.screenDisplaying = true;
        this.messageDisplaying = false;
        this.messageDisplayTimer = 0f;
        this.uiHelpObject.SetActive(false);
        this.uiHazardObject.SetActive(false);
    }

    public void LeftScreen()
    {
        this.screenDisplaying = false;
        // Reads Length, so queuedMessage must already be set, as Initialise does.
        if (this.queuedMessage.Length > 0)
        {
            this.DisplayHelpMessage(this.queuedMessage, (_hazardMessageSystem.hintMessageIcon)this.queuedIcon);
            this.queuedMessage = string.Empty;
        }
    }

    public void RestartedLevel()
    {
        // Marks a screen as showing so hints are queued until LeftScreen; the visible hint is
        // cleared but the queue is kept.
        this.screenDisplaying = true;
        this.ResetHintMessage();
    }

    public void ClearHelpMessage()
    {
        // Only clears this flag and leaves the hint visible.
        this.dontAppearOnBottomOfScreen = false;
    }

    public void ResetHintMessage()
    {
        this.uiHelpObject.SetActive(false);
        this.uiHelpMessage.text = string.Empty;
        this.helpMessageDisplaying = false;
    }

    public void SetQueuedMessage(string _message, _hazardMessageSystem.hintMessageIcon _icon)
    {
        this.queuedMessage = _message;
        this.queuedIcon = (int)_icon;
        // Storing first means EnteredScreen, which leaves the queue alone, holds the hint back
        // until LeftScreen replays it.
        this.EnteredScreen();
    }

    public void LevelComplete()
    {
        this.ResetHintMessage();
        this.currentIcon = 0;
        this.currentHelpMessage = string.Empty;
    }
}
