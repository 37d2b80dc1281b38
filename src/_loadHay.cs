/*
 * Subclass of _enterTractorCheckpoint whose ExtraTractorActions override runs no code.
 */
using UnityEngine;

public class _loadHay : _enterTractorCheckpoint
{
    public override void ExtraTractorActions()
    {
    }
}
