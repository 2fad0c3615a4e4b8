/*
 * Makes each mesh particle face the camera that is rendering it. Awake clones the renderer's mesh
 * and keeps its original vertices. Before each camera draws, the vertices are rebuilt from that
 * copy in camera orientation.
 */
using UnityEngine;

[RequireComponent(typeof(ParticleSystemRenderer))]
public class WFX_ParticleMeshBillboard : MonoBehaviour 
{
    private Mesh mesh;
    private Vector3[] vertices;
    private Vector3[] rvertices;

    void Awake ()
    {
		// Cloning keeps the per-frame vertex edits off the shared mesh asset that other renderers
		// may use.
		mesh = Instantiate(GetComponent<ParticleSystemRenderer>().mesh) as Mesh;
		GetComponent<ParticleSystemRenderer>().mesh = mesh;		
        vertices = new Vector3[mesh.vertices.Length];
        
        for (int i = 0; i < vertices.Length; ++i) 
            vertices[i] = mesh.vertices[i];

        // A reused buffer, so no new array is made for each render.
        rvertices = new Vector3[vertices.Length];
    }

    /// <summary>
    /// Called for each camera that will draw the object, and Camera.current is that camera.
    /// </summary>
    void OnWillRenderObject ()
    {    
        if (mesh == null || Camera.current == null) return;

        Quaternion crot = Quaternion.LookRotation(Camera.current.transform.forward, Camera.current.transform.up);
        Quaternion rot = Quaternion.Inverse(transform.rotation);
        
        for (int i = 0; i < rvertices.Length; ++i) 
        {
            // Always built from the untouched original vertices, so rotations never stack between
            // frames. The inverse object rotation cancels the transform's own rotation, which
            // leaves only the camera's orientation.
            rvertices[i] = crot * vertices[i];
            rvertices[i] = rot * rvertices[i];
        }

        mesh.vertices = rvertices;
    }
}
