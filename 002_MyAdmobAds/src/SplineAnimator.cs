/*
 * Each physics step places and turns the object on the spline at the accumulated time plus offSet,
 * mapped into 0..1 by the wrap mode.
 */
using UnityEngine;

public class SplineAnimator : MonoBehaviour
{
	public Spline		spline;
	public float		offSet;
	
	public float		passedTime;
	public float		speed = 1.0f;
	public WrapMode		wrapMode = WrapMode.Once;
	
	void FixedUpdate ()
	{
		passedTime += Time.deltaTime * speed;
		
		transform.position = spline.GetPositionOnSpline(WrapValue(passedTime+offSet, 0.0f, 1.0f, wrapMode));
		transform.rotation = spline.GetOrientationOnSpline(WrapValue(passedTime+offSet, 0.0f, 1.0f, wrapMode));
	}
	
    /// <summary>
    /// Loop and Default turn 1.25 into 0.25, PingPong into 0.75 and Clamp into 1, while Once, the
    /// default here, passes the value unchanged.
    /// </summary>
    private float WrapValue(float v, float start, float end, WrapMode wMode)
    {
        switch (wMode)
        {
            case WrapMode.Clamp:
            case WrapMode.ClampForever:
                return Mathf.Clamp(v, start, end);
            case WrapMode.Default:
            case WrapMode.Loop:
                return Mathf.Repeat(v, end - start) + start;
            case WrapMode.PingPong:
                return Mathf.PingPong(v, end - start) + start;
            default:
                return v;
        }
    }
}
