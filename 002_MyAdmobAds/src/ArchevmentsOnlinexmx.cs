using UnityEngine;
using UnityEngine.SocialPlatforms;

public class ArchevmentsOnlinexmx : MonoBehaviour {

   
    /// <summary>
    /// Both methods have empty bodies and do nothing with their arguments.
    /// </summary>
    public static void UnLockArchevments(string ArtchevmentName,int Money)
    { }
    public static void UnLockArchevmentsIos(string TEST_ACHIEVEMENT_1_ID, int Money)
    {
       
    }


}
