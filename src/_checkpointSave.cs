using UnityEngine;

public class _checkpointSave : _checkpoint
{
	public _level levelScript;

	public _checkpointSave()
	{
		
	}
    
	public override void AdditionalActions()
	{
		levelScript.saveCheckpointHit = true;
        // when save checkpoint hit, tell game script that it has 'banked' points gained during level
        GameObject gameLogic = GameObject.FindGameObjectWithTag("gameLogic");
        _points pointScript = gameLogic.GetComponent<_points>();
        pointScript.pointsEarntInLevel = 0;

	}
}
