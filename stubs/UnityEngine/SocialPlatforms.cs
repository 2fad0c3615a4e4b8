// Stand-in for Unity's UnityEngine.SocialPlatforms namespace. The scripts import it but call none
// of it; this one enum lets the namespace exist.
namespace UnityEngine.SocialPlatforms
{
    public enum TimeScope
    {
    }
}
