/*
 * Level subclass that adds nothing, so it keeps the base _level behaviour unchanged.
 */
using UnityEngine;


public class _levelOne : _level
{
}
