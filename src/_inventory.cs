using UnityEngine;
using UnityEngine.UI;

public class _inventory : MonoBehaviour {
	public static _inventory Instance;

	public Texture[] itemImages;
	public RawImage inventoryImage;

	public _game.ItemType currentItem;				//Which item the player has currently picked up
	public displayedItem currentDisplayedItem = displayedItem.none;
	public int numItem = 0;
	public bool FiniteAmount = false;

	void Awake () {
		Instance = this;
	}

	// Use this for initialization
	void Start ()
	{
		DisplayItem(displayedItem.none);
	}

	// Update is called once per frame
	void Update ()
	{
	}

	public enum displayedItem
	{
		none,
		spade,
		hammer,
		hose,
		chemicals
	}

	public void DisplayItem(displayedItem _display)
	{
		currentDisplayedItem = _display;
		inventoryImage.texture = itemImages[(int)currentDisplayedItem];
	}
}
