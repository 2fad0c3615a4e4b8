/*
 * Sets a UI Slider once, at start, to the current volume of one AudioSource on a named GameObject,
 * so the slider starts where the saved volume is.
 */
using UnityEngine;
using UnityEngine.UI;

public class AudioSourceSlider : MonoBehaviour {

    public string audioSourceHolderName;
    /// <summary>
    /// Range(0,1) limits the inspector to the first or second AudioSource on the holder, and the
    /// bounds check below still guards a holder with fewer sources.
    /// </summary>
    [Range(0, 1)]
    public int audioSourceIndex;

	// Use this for initialization
	void Start () {
        if (string.IsNullOrEmpty(audioSourceHolderName))
            return;

        GameObject audioSourceHolder = GameObject.Find(audioSourceHolderName);
        if(audioSourceHolder != null)
        {
            Slider sourceSlider = GetComponent<Slider>();
            if(sourceSlider != null)
            {
                // Sources are indexed in GetComponents order, so index 1 is the second AudioSource
                // on the holder.
                AudioSource[] sources = audioSourceHolder.GetComponents<AudioSource>();
                if(audioSourceIndex >= 0 && audioSourceIndex < sources.Length)
                {
                    sourceSlider.value = sources[audioSourceIndex].volume;
                }
            }
        }
        else
        {
            Debug.Log("AudioSources holder is not found");
        }
	}
}
