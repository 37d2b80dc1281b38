/*
 * Serializable inspector entry pairing a GameObject with one EnableActions value for start and one
 * for end.
 */
using UnityEngine;


[System.Serializable]
public class AdditionalData
{
    public enum EnableActions
    {
        NA,
        Enable,
        Disable
    }

    public GameObject GameObject;
    public EnableActions OnStart;
    public EnableActions OnEnd;
}
