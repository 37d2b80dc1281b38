// Part of the plain stand-in for the Unity engine (Unity can't run here): editor drawing, which draws nothing here.
namespace UnityEngine
{
    public static class Gizmos
    {
        public static Color color { get; set; }
        public static void DrawCube(Vector3 center, Vector3 size) { }
    }
}
