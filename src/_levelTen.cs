/*
 * Subclass of _level overriding ExtraInitialise and AdditionalDeactivate with bodies that run no
 * code.
 */
using UnityEngine;

public class _levelTen : _level
{
    public override void ExtraInitialise()
    {
    }

    public override void AdditionalDeactivate()
    {
    }
}
