/*
 * Gate that shows its padlock object while closed and hides it when open.
 */
using UnityEngine;


public class _padlockedGate : _gate
{
    public GameObject padlock;

    public override void OnClose()
    {
        padlock.SetActive(true);
    }

    public override void OnOpen()
    {
        padlock.SetActive(false);
    }
 }
