/*
 * Tracks three lives shown as icons and handles losing them. LostALife hides one icon per call,
 * and the next call after the last icon is gone runs LostAllLives. That disables vehicle and
 * player control and, through Update, asks _game to restart the level three seconds later. hasDied
 * blocks further losses until ResetLives.
 */
using UnityEngine;

public class _hud : MonoBehaviour
{
    public static _hud Instance;
    public Canvas canvas;
    public GameObject[] lives;
    public GameObject cowpatSplat;
    public int currentLife;
    private float restartTimer;
    private float maxRestartTime;
    private bool restart;
    [System.NonSerialized]
    public bool hasDied;

    private void Awake()
    {
        _hud.Instance = this;
    }

    private void Start()
    {
        this.Initialise();
        // lives needs at least three entries, since the first loss hides lives[2].
        this.currentLife = 3;
        this.hasDied = false;
        this.restartTimer = 0f;
        this.maxRestartTime = 3f;
        this.restart = false;
    }

    private void Initialise()
    {
    }

    public void ResetLives()
    {
        this.currentLife = 3;
        this.hasDied = false;
        foreach (GameObject life in this.lives)
        {
            life.SetActive(true);
        }
    }

    private void Update()
    {
        if (this.restart)
        {
            this.restartTimer += Time.deltaTime;
            if (this.restartTimer >= this.maxRestartTime)
            {
                // The _game component must sit on the same GameObject as this HUD.
                base.gameObject.GetComponent<_game>().ReadyToRestartLevel();
                this.restart = false;
                this.restartTimer = 0f;
            }
        }
    }

    public void LostALife()
    {
        if (this.hasDied)
        {
            return;
        }
        // Starting from 3 lives, calls hide lives[2], lives[1] and lives[0]; the fourth call finds
        // 0 and ends the run.
        if (this.currentLife > 0)
        {
            this.lives[this.currentLife - 1].SetActive(false);
            this.currentLife--;
        }
        else
        {
            this.LostAllLives();
        }
    }

    public void LostAllLives()
    {
        if (this.hasDied)
        {
            return;
        }
        this.hasDied = true;
        // Starts the timer that Update counts up to maxRestartTime before calling
        // ReadyToRestartLevel.
        this.restart = true;
        this.DisableInput();
        foreach (GameObject life in this.lives)
        {
            life.SetActive(false);
        }
    }

    public void PlayCowpatSplat()
    {
        Animation splatAnimation = this.cowpatSplat.GetComponent<Animation>();
        splatAnimation.Play();
        splatAnimation.IsPlaying("cowpatSplat");
    }

    public void DisableInput()
    {
        // The quad and the tractor are each disabled only if a GameObject with that tag is found.
        GameObject quad = GameObject.FindGameObjectWithTag("quad");
        if (quad != null)
        {
            quad.GetComponent<_vehicleMovement>().disabled = true;
        }
        GameObject mainPlayer = GameObject.FindGameObjectWithTag("mainPlayer");
        GameObject sharedPlayer = GameObject.FindGameObjectWithTag("sharedPlayer");
        if (mainPlayer != null)
        {
            sharedPlayer.GetComponent<_playerMovement>().DisableInput(true);
        }
        GameObject tractor = GameObject.FindGameObjectWithTag("tractor");
        if (tractor != null)
        {
            tractor.GetComponent<_vehicleMovement>().disabled = true;
        }
    }
}
