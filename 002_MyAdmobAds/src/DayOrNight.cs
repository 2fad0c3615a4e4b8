using UnityEngine;
using UnityStandardAssets.ImageEffects;

public class DayOrNight : MonoBehaviour
{
	private int IsDayOrNight;
	public Light SunLight;
	public GameObject ChopperLight;
	public Grayscale MyEfeect;
	public GameObject CAM1;
	public GameObject CAM2;
	public NightVisionEffect nightVisionEffect;
	private bool IsDesabeld;
	public GameObject NightV;

	// Use this for initialization
	void Start ()
	{
		// A stored value of 1 selects night, and any other value leaves the scene lighting as it
		// is.
		IsDayOrNight = PlayerPrefs.GetInt ("IsDayOrNight", 0);
		if (IsDayOrNight == 1) {
			RenderSettings.ambientLight = new Color (0.21f, 0.3f, 0.566f);
			SunLight.intensity = 0f;
			RenderSettings.skybox.SetFloat ("_Exposure", 0.3f);
			RenderSettings.fogColor = new Color (0.21f, 0.3f, 0.566f);
			ChopperLight.SetActive (true);
			NightV.SetActive (true);
		} 
	}
	public void DisapleNightV()
	{
		if (!IsDesabeld) {
			// This writes a separate key, IsDayOrNightV, which Start never reads.
			PlayerPrefs.SetInt ("IsDayOrNightV", 1);
			// Both cameras are switched together so the look stays the same when the view changes.
			CAM1.GetComponent<Grayscale> ().enabled = true;
			CAM1.GetComponent<PostprocessStarter> ().enabled = true;
			CAM2.GetComponent<Grayscale> ().enabled = true;
			CAM2.GetComponent<PostprocessStarter> ().enabled = true;
			ChopperLight.SetActive (false);
			IsDesabeld = true;
		} else {
			PlayerPrefs.SetInt ("IsDayOrNightV", 0);
			CAM1.GetComponent<Grayscale> ().enabled = false;
			CAM1.GetComponent<PostprocessStarter> ().enabled = false;
			CAM2.GetComponent<Grayscale> ().enabled = false;
			CAM2.GetComponent<PostprocessStarter> ().enabled = false;
			ChopperLight.SetActive (true);
			IsDesabeld = false;
		}
	}
}
