/*
 * When an object tagged "GameHelp" enters this trigger, reads its HelpTipe: 1 adds 200 chopper
 * health, 2 adds one big bomb and 3 adds one small bomb. The object is destroyed afterwards,
 * whatever its type.
 */
using UnityEngine;

public class GameHelps : MonoBehaviour {

    int HelpActive;
    public ChopperHealth chopperHealth;
    public WeaponController weaponController;
    void OnTriggerEnter(Collider other){
        
         if (other.gameObject.tag == "GameHelp"){
             
             HelpActive = other.gameObject.GetComponent<HelpsTypes>().HelpTipe;
             if(HelpActive == 1){
                 chopperHealth.AddHealthToChopper(200);
             }else if(HelpActive == 2){
                 weaponController.AddBegBoom(1);
             }else if(HelpActive == 3){
                 weaponController.AddSmallBoom(1);
             }

             Debug.Log(HelpActive);
            Destroy(other.gameObject);
        }
    }
    


}
