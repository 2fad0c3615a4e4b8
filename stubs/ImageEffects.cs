// Stand-ins for the image effects on the mission cameras: Unity's standard-asset Grayscale and the
// NightVisionEffect and PostprocessStarter assets. Plain behaviours; nothing is rendered.
namespace UnityStandardAssets.ImageEffects
{
    public class Grayscale : UnityEngine.MonoBehaviour
    {
    }
}

public class NightVisionEffect : UnityEngine.MonoBehaviour
{
}

public class PostprocessStarter : UnityEngine.MonoBehaviour
{
}
