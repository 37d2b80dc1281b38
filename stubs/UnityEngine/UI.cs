// Part of the plain stand-in for the Unity engine (Unity can't run here): UI components holding what would be shown.
using UnityEngine.Events;

namespace UnityEngine
{
    public class Canvas : Behaviour { }

    public class CanvasRenderer : Component
    {
        Color current = Color.white;
        public Color GetColor() { return current; }
        public void SetColor(Color color) { current = color; }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class RawImage : Graphic
    {
        public Texture texture;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        public Material material;
    }

    public class Button : MonoBehaviour
    {
        public UnityEvent onClick = new UnityEvent();
    }

    public class ScrollRect : MonoBehaviour
    {
        public float verticalNormalizedPosition;
    }
}
