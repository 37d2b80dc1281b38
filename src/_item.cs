/*
 * A pickup that, when CollidedWith runs and canPickUp is set, copies its type, use count and
 * finite flag into the _inventory on the gameLogic-tagged object. It also turns on the player's
 * helmet or gloves and, if destroyAfter is set, deactivates itself. Subclasses hook in through
 * ChildStart at Start and Extra before the inventory write.
 */
using UnityEngine;

public class _item : MonoBehaviour {

	public _game.ItemType itemType;	//item type
	public bool finiteAmount;		//has finite uses
	public int amount;				//amount of uses

	private _player playerScript;

	public bool canPickUp = true;
	public bool destroyAfter = false;

	// Use this for initialization
	void Start () {
		ChildStart ();
	}

	public virtual void ChildStart()
	{

	}

	// Update is called once per frame
	void Update () {
	}

	public void CollidedWith(GameObject other)
	{
		if (canPickUp)
		{
			{
				Extra ();
				GameObject GameLogic;
				GameLogic = GameObject.FindGameObjectWithTag ("gameLogic");
				_inventory inventoryScript;
				inventoryScript = GameLogic.GetComponent<_inventory> ();
				// Overwrites the held item outright, so any previous type and count are lost
				// rather than combined.
				inventoryScript.currentItem = itemType;
				inventoryScript.numItem = amount;
				inventoryScript.FiniteAmount = finiteAmount;

				if (itemType == _game.ItemType.Helmet)
				{
					GameObject player;
					player = GameObject.FindGameObjectWithTag ("mainPlayer");
					player.GetComponent<_playerAccessories> ().EnableHelmet (true);
				}
				if (itemType == _game.ItemType.Gloves)
				{
					GameObject player;
					player = GameObject.FindGameObjectWithTag ("mainPlayer");
					player.GetComponent<_playerAccessories> ().EnableGloves (true);
				}
			}
		}
		if (canPickUp && destroyAfter)
			this.gameObject.SetActive (false);
	}

	public virtual void Extra()
	{
	}
}
