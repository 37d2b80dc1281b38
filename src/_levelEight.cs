/*
 * Level subclass whose ExtraInitialise and AdditionalDeactivate overrides are empty and add
 * nothing.
 */
using UnityEngine;

public class _levelEight : _level
{
    public override void ExtraInitialise()
    {
    }
    
    public override void AdditionalDeactivate()
    {
    }
}
