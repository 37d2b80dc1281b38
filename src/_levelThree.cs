/*
 * Subclass of _level that adds no members, so all its behaviour comes from _level.
 */
using UnityEngine;

public class _levelThree : _level
{
}
