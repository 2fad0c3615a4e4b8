/*
 * RateGame opens this game's Android store page through a market URI.
 */
using UnityEngine;

public class UM_Social_NativeSharing : MonoBehaviour {

   


   public void ShareGame()
   {
	
           
   }

   public void RateGame()
   {
       
        Application.OpenURL("market://details?id=com.DalnoVo.SL");

   }
}
