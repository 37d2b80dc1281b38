/*
 * Keeps the CanvasRenderer's color matched to the RawImage's color every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class _hudCorrection : MonoBehaviour
{
    private void Start()
    {
    }

    private void Update()
    {
        // Requires both components on this same GameObject.
        base.gameObject.GetComponent<CanvasRenderer>().SetColor(base.gameObject.GetComponent<RawImage>().color);
    }
}
