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
        GameObject[] array = this.lives;
        for (int i = 0; i < array.Length; i++)
        {
            GameObject gameObject = array[i];
            gameObject.SetActive(true);
        }
    }

    private void Update()
    {
        if (this.restart)
        {
            this.restartTimer += Time.deltaTime;
            if (this.restartTimer >= this.maxRestartTime)
            {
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
        this.restart = true;
        this.DisableInput();
        GameObject[] array = this.lives;
        for (int i = 0; i < array.Length; i++)
        {
            GameObject gameObject = array[i];
            gameObject.SetActive(false);
        }
    }

    public void PlayCowpatSplat()
    {
        Animation component = this.cowpatSplat.GetComponent<Animation>();
        component.Play();
        component.IsPlaying("cowpatSplat");
    }

    public void DisableInput()
    {
        GameObject gameObject = GameObject.FindGameObjectWithTag("quad");
        if (gameObject != null)
        {
            gameObject.GetComponent<_vehicleMovement>().disabled = true;
        }
        GameObject gameObject2 = GameObject.FindGameObjectWithTag("mainPlayer");
        GameObject gameObject3 = GameObject.FindGameObjectWithTag("sharedPlayer");
        if (gameObject2 != null)
        {
            gameObject3.GetComponent<_playerMovement>().DisableInput(true);
        }
        GameObject gameObject4 = GameObject.FindGameObjectWithTag("tractor");
        if (gameObject4 != null)
        {
            gameObject4.GetComponent<_vehicleMovement>().disabled = true;
        }
    }
}
