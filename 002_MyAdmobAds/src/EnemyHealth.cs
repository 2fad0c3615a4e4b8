/*
 * Tracks an enemy's hit points and lowers them each time another script calls Damage. Start sets
 * the starting health from a per-type PlayerPrefs value. Each hit spawns an effect and shrinks the
 * health bar by the ratio of current to starting health. The first time health reaches zero, it
 * adds one to a per-type kill counter in PlayerPrefs and adds this enemy's Stars and Rank to two
 * on-screen counters found by tag. Unless isArmi is set, it then spawns an explosion and destroys
 * itself.
 */
using UnityEngine;       
using UnityEngine.UI;
 
public class EnemyHealth : MonoBehaviour          
{     
    public float health;
    public GameObject TankExp;
    
    public int Stars;
    private int StarsTemp;
    public Text StarsCount;
    private float health2;

    public int AnemyTybeForHealth;

    public int Rank ;
    private int RankTemp;
    public Text RankCount;

    
    public Image healthBar;
    public bool isArmi;

    public GameObject GameOver;

    public animtestaa ArmiAnim;

    public GameObject DamageEffect;
    public GameObject DamageEffectPos;

    public GameObject helps;


    /// <summary>
    /// Lets the reward block run only once, even though Damage can keep being called on an army
    /// unit that is not destroyed.
    /// </summary>
    bool stop = true;

    void Start(){
        
        



        // Types 1 to 4 each set health, Rank and Stars; any other type keeps the values set in the
        // Inspector.
        if(AnemyTybeForHealth == 1)
        {
            health = PlayerPrefs.GetFloat("healthAnemy1", 1000.0f);
            Rank = 35;
            Stars = 20;

        }else if (AnemyTybeForHealth == 2){

            health = PlayerPrefs.GetFloat("healthAnemy2", 2000.0f);
            Rank = 120; 
            Stars = 15;



        }else if (AnemyTybeForHealth == 3){

            health = PlayerPrefs.GetFloat("healthAnemy3", 500.0f);
            Rank = 20;  
            Stars = 5;


        }else if(AnemyTybeForHealth == 4){

            health = PlayerPrefs.GetFloat("healthAnemy4", 1000.0f);
            Rank = 20; 
            Stars = 5;

        }

		// The starting health is kept so the bar can show a fraction of it.
		health2 = health;	
        healthBar = transform.FindChild("HealthCanvas").FindChild("health").GetComponent<Image>();
                

    }

    public float Health{
		get{ return health; }
	}

    public void Damage(float damageOutput)
    {                                                                                 
              
        Instantiate(DamageEffect, DamageEffectPos.transform.position, DamageEffectPos.transform.rotation); //color effect


        health -= damageOutput;
        // For example, 1000 starting health hit for 250 leaves 750, giving a fill of 0.75.
        healthBar.fillAmount =  health / health2;

       
        // This runs before the zero check, so the death animation starts on any hit that leaves 5
        // or less, even if the enemy is not yet dead.
        if(health <= 5 && ArmiAnim != null) { ArmiAnim.Death();} 
     
        if (health <= 0 && stop == true )
        {
             
            
            if (AnemyTybeForHealth == 3){ 
                PlayerPrefs.SetInt("Solider", PlayerPrefs.GetInt("Solider")+1); 
            }
                        
            else if (AnemyTybeForHealth == 1){ 
                PlayerPrefs.SetInt("PickUp", PlayerPrefs.GetInt("PickUp")+1); 
            }
                        
            else if (AnemyTybeForHealth == 2){ 
                PlayerPrefs.SetInt("Tank", PlayerPrefs.GetInt("Tank")+1); 
            }

            if (helps != null)
            {
                Instantiate(helps, gameObject.transform.position, gameObject.transform.rotation);
            }



            gameObject.GetComponent<BoxCollider>().enabled = false;
            StarsCount = GameObject.FindGameObjectWithTag("Stars").GetComponent<Text>();
            // The on-screen text is used as the running total, so it must hold a plain integer for
            // the parse to succeed.
            StarsTemp = int.Parse(StarsCount.text);
            StarsCount.text = (StarsTemp + Stars). ToString();
            
            RankCount = GameObject.FindGameObjectWithTag("XPR").GetComponent<Text>();
            RankTemp = int.Parse(RankCount.text);
            RankCount.text = (RankTemp + Rank). ToString();
            PlayerPrefs.SetInt("RankTemp", PlayerPrefs.GetInt("RankTemp")+Rank);
            if( !isArmi){
            
                Instantiate(TankExp, gameObject.transform.position, gameObject.transform.rotation);
                Destroy(gameObject);
                
           }
            
            stop = false;
        }
        

        

	}

}     
