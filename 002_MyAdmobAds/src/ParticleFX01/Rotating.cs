using UnityEngine;

namespace ParticleFX01
{
  /// <summary>
  /// Spins the object at a fixed rate and can also apply any number of seconds' worth of spin in a
  /// single step.
  /// </summary>
  public class Rotating : MonoBehaviour {

	    /// <summary>
	    /// Degrees per second about each axis, in the space chosen by relativeTo.
	    /// </summary>
	    public Vector3 rotationSpeed = Vector3.zero;
	    public Space relativeTo = Space.Self;

	    void Update () 
        {
		    transform.Rotate(rotationSpeed * Time.deltaTime, relativeTo );
	    }

        /// <summary>
        /// Applies time seconds of rotation at once: a speed of (0, 90, 0) with time 2 turns the
        /// object 180 degrees about y.
        /// </summary>
        public void ForcedRotation(float time)
        {
            transform.Rotate(rotationSpeed * time, relativeTo);
        }
    }
}
