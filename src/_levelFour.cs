/*
 * Level subclass whose only override, ExtraInitialise, is empty and adds nothing.
 */
using UnityEngine;

public class _levelFour : _level
{
    public override void ExtraInitialise()
    {
    }
}
