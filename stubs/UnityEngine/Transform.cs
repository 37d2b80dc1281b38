// Part of the plain stand-in for the Unity engine (Unity can't run here): Transform hierarchy with world and local pose (scale is 1).
using System.Collections.Generic;

namespace UnityEngine
{
    public enum Space { World = 0, Self = 1 }

    public class Transform : Component
    {
        internal Vector3 lp;
        internal Quaternion lr = Quaternion.identity;
        internal Transform par;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get => lp; set => lp = value; }
        public Quaternion localRotation { get => lr; set => lr = value; }
        public Vector3 localEulerAngles { get => lr.eulerAngles; set => lr = Quaternion.Euler(value); }

        public Vector3 position
        {
            get => par == null ? lp : par.TransformPoint(lp);
            set => lp = par == null ? value : par.InverseTransformPoint(value);
        }
        public Quaternion rotation
        {
            get => par == null ? lr : par.rotation * lr;
            set => lr = par == null ? value : Quaternion.Inverse(par.rotation) * value;
        }
        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }

        public Vector3 forward => rotation * Vector3.forward;
        public Vector3 up => rotation * Vector3.up;
        public Vector3 right => rotation * Vector3.right;

        public Vector3 TransformPoint(Vector3 p) => rotation * p + position;
        public Vector3 InverseTransformPoint(Vector3 p) => Quaternion.Inverse(rotation) * (p - position);
        public Vector3 TransformDirection(Vector3 d) => rotation * d;
        public Vector3 InverseTransformDirection(Vector3 d) => Quaternion.Inverse(rotation) * d;

        public void LookAt(Transform target) => LookAt(target.position, Vector3.up);
        public void LookAt(Transform target, Vector3 worldUp) => LookAt(target.position, worldUp);
        public void LookAt(Vector3 worldPosition) => LookAt(worldPosition, Vector3.up);
        public void LookAt(Vector3 worldPosition, Vector3 worldUp)
        {
            Vector3 d = worldPosition - position;
            if (d.sqrMagnitude > 1e-10f) rotation = Quaternion.LookRotation(d, worldUp);
        }

        // own space, as Unity's default
        public void Rotate(float xAngle, float yAngle, float zAngle) => lr = lr * Quaternion.Euler(xAngle, yAngle, zAngle);
        public void Rotate(Vector3 eulers) => Rotate(eulers.x, eulers.y, eulers.z);
        public void Rotate(Vector3 axis, float angle) => lr = lr * Quaternion.AngleAxis(angle, axis);
        public void Rotate(Vector3 axis, float angle, Space relativeTo)
        {
            if (relativeTo == Space.Self) Rotate(axis, angle);
            else rotation = Quaternion.AngleAxis(angle, axis) * rotation;
        }
        public void Translate(Vector3 translation) => position += rotation * translation;

        public Transform parent { get => par; set => SetParent(value, true); }
        public void SetParent(Transform p) => SetParent(p, true);
        public void SetParent(Transform p, bool worldPositionStays)
        {
            for (Transform t = p; t != null; t = t.par)
                if (t == this) { Debug.LogError("Can't make '" + name + "' a child of itself or of its own children."); return; }
            Vector3 wp = position; Quaternion wr = rotation;
            par?.children.Remove(this);
            par = p;
            p?.children.Add(this);
            if (worldPositionStays) { position = wp; rotation = wr; }
            Host.ActivityChanged(go);
        }

        internal Transform BecomeRect()
        {
            var r = new RectTransform { lp = lp, lr = lr, par = par, go = go, awoken = awoken, started = started };
            if (par != null) par.children[par.children.IndexOf(this)] = r;
            foreach (Transform c in children) { c.par = r; r.children.Add(c); }
            go.components[go.components.IndexOf(this)] = r;
            destroyed = true;
            return r;
        }
    }

    /// <summary>
    /// An empty subclass: Unity's RectTransform members such as anchoredPosition, sizeDelta and the
    /// anchors are absent here.
    /// </summary>
    public class RectTransform : Transform { }
}
