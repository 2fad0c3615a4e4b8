// Stand-in for the spline asset that carries the craft's route: a path through its node
// transforms, interpolated linearly between them, with the orientation along the route.
using UnityEngine;

public class Spline : MonoBehaviour
{
    public Transform[] nodes;

    /// <summary>
    /// t runs 0..1 over the whole route, each stretch between two nodes taking an equal share;
    /// values outside are held at the ends.
    /// </summary>
    public Vector3 GetPositionOnSpline(float t)
    {
        int i = Stretch(t, out float along);
        if (nodes.Length == 1) return nodes[0].position;
        Vector3 from = nodes[i].position;
        return from + (nodes[i + 1].position - from) * along;
    }

    /// <summary>
    /// Faces along the stretch of route at t.
    /// </summary>
    public Quaternion GetOrientationOnSpline(float t)
    {
        int i = Stretch(t, out float along);
        if (nodes.Length == 1) return nodes[0].rotation;
        return Quaternion.LookRotation(nodes[i + 1].position - nodes[i].position);
    }

    int Stretch(float t, out float along)
    {
        int stretches = System.Math.Max(nodes.Length - 1, 1);
        float f = Mathf.Clamp(t, 0f, 1f) * stretches;
        int i = System.Math.Min((int)f, stretches - 1);
        along = f - i;
        return i;
    }
}
