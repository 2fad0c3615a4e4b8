/*
 * Keeps the object turned the same way as the main camera each frame, so it faces the screen.
 */
using UnityEngine;

public class CameraFacingBillboard : MonoBehaviour
{
    private Camera m_Camera;

    void Start()
    {
        // Needs an object tagged MainCamera that has a Camera component when Start runs.
        m_Camera = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>(); ;
    }

    void Update()
    {
        // Forward and up are copied from the camera, so the object sits parallel to the view plane
        // rather than pointing at the camera's position.
        transform.LookAt(transform.position + m_Camera.transform.rotation * Vector3.forward,
          m_Camera.transform.rotation * Vector3.up);
    }
}
