/*
 * A checkpoint that, as its extra action, shows a chosen inventory icon through the _inventory on
 * the gameLogic-tagged object.
 */
using UnityEngine;

public class _inventoryCheckpoint : _checkpoint
{
	public _inventory.displayedItem itemToDisplay;

	public override void AdditionalActions()
	{
		GameObject GameLogic;
		GameLogic = GameObject.FindGameObjectWithTag("gameLogic");
		_inventory inventoryScript;
		inventoryScript = GameLogic.GetComponent<_inventory>();
		inventoryScript.DisplayItem(itemToDisplay);
	}
}
