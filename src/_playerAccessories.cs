/*
 * Swaps paired visuals on the player: turning the gloves or helmet on hides the bare hands or
 * headpiece, and helmetIsOn records the helmet choice.
 */
using UnityEngine;


public class _playerAccessories : MonoBehaviour
{
    public GameObject headpiece, helmet, gloves, hands;
    public bool helmetIsOn;

    public void EnableGloves(bool _enable)
    {
        gloves.SetActive(_enable);
        hands.SetActive(!_enable);
    }

    public void EnableHelmet(bool _enable)
    {
        helmetIsOn = _enable;
        helmet.SetActive(_enable);
        headpiece.SetActive(!_enable);
    }
}
