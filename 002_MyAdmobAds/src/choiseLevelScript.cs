/*
 * Runs a five-page level selection menu driven by swipes, and stores the player's level and
 * difficulty choices in PlayerPrefs. Swipe handling steps NextBac between pages 0 and 4, plays a
 * page animation forwards or backwards, swaps the page counter sprite, briefly hides the stars
 * panel and calls StarsCulcolate with the one-based page number. StarsCulcolate reads that page's
 * saved scores, picks star sprites, hides lock icons and sets the flag that lets the next page
 * fill in. Start caches the Animation the swipe handler plays and fills page 1, which can set the
 * flag for page 2.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms;
public class choiseLevelScript : MonoBehaviour
{
	public RectTransform MyRict;
	public GameObject LevelsMenu;
	public Image LevelsCounterImage;
	/// <summary>
	/// Indexed by page number 0 to 4, so it needs at least five sprites.
	/// </summary>
	public Sprite[] LevelsCounterSprites;
	/// <summary>
	/// Per-level lock images indexed 1 to 14 by StarsCulcolate; entries here only ever receive the
	/// Uncked sprite, so a lock opened earlier stays open while paging.
	/// </summary>
	public Image[] LevelsLocks;
	public Sprite locked;
	public Sprite Uncked;
	/// <summary>
	/// Three icons, shown again at the start of every StarsCulcolate call: index 0 hides when the
	/// page can fill in, index 1 when its Easy score reaches the unlock band, index 2 when its
	/// Normal or Hard score does.
	/// </summary>
	public GameObject[] LocksIcons;
	public Image StarsEasy;
	public Image StarsNormal;
	public Image StarsHard;
	/// <summary>
	/// Six star images, index 0 for the lowest score band up to 5 for the highest.
	/// </summary>
	public Sprite[] StarsSprites;
	
	public GameObject LoadingMenu;
	/// <summary>
	/// Current menu page, 0 to 4; a value outside that range makes every swipe do nothing.
	/// </summary>
	public int NextBac;
	
	/// <summary>
	/// Animation on LevelsMenu, cached in Start and used for every page transition.
	/// </summary>
	Animation MyLevelsX;
	/// <summary>
	/// Set to 1 when the previous page's Easy score reaches its unlock band; each gates
	/// StarsCulcolate for its page. They live only in memory and are never cleared, so page 3 fills
	/// in only after page 2 has been shown.
	/// </summary>
	int leve2, leve3, leve4, leve5;
	
	/// <summary>
	/// Panel hidden by Waitxx during page transitions.
	/// </summary>
	public GameObject StarsUi;
	/// <summary>
	/// The handler stays attached while the object is disabled and is removed in OnDestroy. OnEnable
	/// removes it before adding it, so enabling the object again does not attach it twice.
	/// </summary>
	void OnEnable(){
		EasyTouch.On_SwipeEnd -= On_SwipeEnd;
		EasyTouch.On_SwipeEnd += On_SwipeEnd;
	}
	
	void OnDestroy(){
		EasyTouch.On_SwipeEnd -= On_SwipeEnd; 
	}
	
	/// <summary>
	/// Stores the difficulty and writes matching enemy health and damage values; from 1 to 3 every
	/// value rises, for example enemy 1 health 300, 400, 500. Any other number still stores deff
	/// but leaves the six other keys as last saved.
	/// </summary>
	public void Deff(int def){
		PlayerPrefs.SetInt("deff", def);
		if(def==1){
			PlayerPrefs.SetFloat("healthAnemy1",300);
			PlayerPrefs.SetFloat("healthAnemy2",200);
			PlayerPrefs.SetFloat("healthAnemy3",100);
			
			PlayerPrefs.SetFloat("damageOutputarmi",10);
			PlayerPrefs.SetFloat("damageOutputsaware",25);
			PlayerPrefs.SetFloat("damageOutputTankShell",20);
		}else if(def==2){
			PlayerPrefs.SetFloat("healthAnemy1",400);
			PlayerPrefs.SetFloat("healthAnemy2",300);
			PlayerPrefs.SetFloat("healthAnemy3",200);
			
			PlayerPrefs.SetFloat("damageOutputarmi",25);
			PlayerPrefs.SetFloat("damageOutputsaware",75);
			PlayerPrefs.SetFloat("damageOutputTankShell",50);
		}else if(def==3){
			PlayerPrefs.SetFloat("healthAnemy1",500);
			PlayerPrefs.SetFloat("healthAnemy2",400);
			PlayerPrefs.SetFloat("healthAnemy3",300);
			
			PlayerPrefs.SetFloat("damageOutputarmi",50);
			PlayerPrefs.SetFloat("damageOutputsaware",100);
			PlayerPrefs.SetFloat("damageOutputTankShell",75);
		}
	}
	/// <summary>
	/// Only writes levelNum; nothing in this class reads it back.
	/// </summary>
	public void LevelsLoader(int level){
		PlayerPrefs.SetInt("levelNum", level);
	}
	/// <summary>
	/// Shows the loading menu before starting the asynchronous load, so it is visible while the
	/// scene named by levelname loads.
	/// </summary>
	public void levelsNameToload(string levelname)
	{
		LoadingMenu.SetActive(true);
		Application.LoadLevelAsync(levelname);
	}
	
	/// <summary>
	/// Left swipes advance a page and right swipes go back: moving from page n to n+1 plays clip n
	/// (ChoiseLevel, then ChoiseLevel1 to 3) forwards, and moving back plays the same clip in
	/// reverse. For example, a left swipe at page 2 plays ChoiseLevel2, shows counter sprite 3,
	/// fills stars for page 4 and sets NextBac to 3. Left at page 4, right at page 0 and other
	/// directions do nothing.
	/// </summary>
	void On_SwipeEnd(Gesture gesture)
	{
		switch(gesture.swipe)
		{

		case EasyTouch.SwipeDirection.Left:
				
				if (NextBac==0){
					// Speed is reset to 1 because a right swipe may have left this clip at -1.
					MyLevelsX["ChoiseLevel"].speed=1;
					MyLevelsX.Play("ChoiseLevel");
					LevelsCounterImage.sprite=LevelsCounterSprites[1];
					// Started before StarsCulcolate, so the panel is already hidden when its
					// sprites change and reappears 0.3 seconds later.
					StartCoroutine(Waitxx ());
					// The page number passed is one-based, NextBac plus one after this step.
					StarsCulcolate(2);
					NextBac+=1;
				}else if (NextBac==1){
					MyLevelsX["ChoiseLevel1"].speed=1;
					MyLevelsX.Play("ChoiseLevel1");
					LevelsCounterImage.sprite=LevelsCounterSprites[2];
					StartCoroutine(Waitxx ());
					StarsCulcolate(3);
					NextBac+=1;
				}else if (NextBac==2){
					MyLevelsX["ChoiseLevel2"].speed=1;
					MyLevelsX.Play("ChoiseLevel2");
					LevelsCounterImage.sprite=LevelsCounterSprites[3];
					StartCoroutine(Waitxx ());
					StarsCulcolate(4);
					NextBac+=1;
					
				}else if (NextBac==3){
					MyLevelsX["ChoiseLevel3"].speed=1;
					MyLevelsX.Play("ChoiseLevel3");
					LevelsCounterImage.sprite=LevelsCounterSprites[4];
					StartCoroutine(Waitxx ());
					StarsCulcolate(5);
					NextBac=4;
				}
			break;
		case EasyTouch.SwipeDirection.Right:
			if (NextBac==4){
				MyLevelsX["ChoiseLevel3"].speed=-1;
				// With speed -1 the clip starts at its last frame and runs back to its first,
				// undoing the forward move from page 3 to 4.
				MyLevelsX["ChoiseLevel3"].time= MyLevelsX["ChoiseLevel3"].length;
				MyLevelsX.Play("ChoiseLevel3");
				LevelsCounterImage.sprite=LevelsCounterSprites[3];
				StartCoroutine(Waitxx ());
				StarsCulcolate(4);
				NextBac-=1;
			}else if (NextBac==3){
				MyLevelsX["ChoiseLevel2"].speed=-1;
				MyLevelsX["ChoiseLevel2"].time= MyLevelsX["ChoiseLevel2"].length;
				MyLevelsX.Play("ChoiseLevel2");
				LevelsCounterImage.sprite=LevelsCounterSprites[2];
				StartCoroutine(Waitxx ());
				StarsCulcolate(3);
				NextBac-=1;
			}else if (NextBac==2){
				MyLevelsX["ChoiseLevel1"].speed=-1;
				MyLevelsX["ChoiseLevel1"].time= MyLevelsX["ChoiseLevel1"].length;
				MyLevelsX.Play("ChoiseLevel1");
				LevelsCounterImage.sprite=LevelsCounterSprites[1];
				StartCoroutine(Waitxx ());
				StarsCulcolate(2);
				NextBac-=1;
				
			}else if (NextBac==1){
				MyLevelsX["ChoiseLevel"].speed=-1;
				MyLevelsX["ChoiseLevel"].time= MyLevelsX["ChoiseLevel"].length;
				MyLevelsX.Play("ChoiseLevel");
				LevelsCounterImage.sprite=LevelsCounterSprites[0];
				StartCoroutine(Waitxx ());
				StarsCulcolate(1);
				NextBac=0;
			}
			break;
		}

	}

	/// <summary>
	/// Caches the menu Animation before any swipe and fills page 1, setting leve2 if Score11 is
	/// high enough so page 2 can fill in after the first left swipe; it then logs Score11 and xmx.
	/// </summary>
	void Start () {
		MyLevelsX=LevelsMenu.GetComponent<Animation>();
		StarsCulcolate(1);
		Debug.Log(PlayerPrefs.GetInt("Score11"));
		Debug.Log(PlayerPrefs.GetInt("xmx"));
	}
	
	/// <summary>
	/// Refreshes the star and lock display for a one-based page from PlayerPrefs keys Score{page}1,
	/// 2 and 3, shown in StarsEasy, StarsNormal and StarsHard. Each chain tests bands from the
	/// highest down and the first match wins; if none matches, that star image keeps its previous
	/// sprite. Missing keys read as 0. A page other than 1 whose flag is unset, or a number outside
	/// 1 to 5, leaves all three lock icons shown and changes nothing else.
	/// </summary>
	public void StarsCulcolate(int level){
		LocksIcons[0].SetActive(true);
		LocksIcons[1].SetActive(true);
		LocksIcons[2].SetActive(true);
		
		// Page 1 needs no flag. Bands start at 1500, 2000, 2500, 3000, 3300 and 3850. Example: a
		// Score11 of 2600 gives StarsSprites[2], hides icon 1, sets leve2 and unlocks locks 1 and
		// 3; a score of 1700 gives sprite 0 and unlocks locks 1 and 3 but keeps icon 1 shown and
		// leaves leve2 unset.
		if(level==1){
			
			LocksIcons[0].SetActive(false);
			
			
				
				if(PlayerPrefs.GetInt("Score11")>=3850){
					StarsEasy.sprite=StarsSprites[5];
					LocksIcons[1].SetActive(false);
					leve2=1;
					LevelsLocks[1].sprite=Uncked;
					LevelsLocks[3].sprite=Uncked;
				}else if(PlayerPrefs.GetInt("Score11")>=3300){
					StarsEasy.sprite=StarsSprites[4];
					LocksIcons[1].SetActive(false);
					leve2=1;
					LevelsLocks[1].sprite=Uncked;
					LevelsLocks[3].sprite=Uncked;
				}else if(PlayerPrefs.GetInt("Score11")>=3000){
					StarsEasy.sprite=StarsSprites[3];
					LocksIcons[1].SetActive(false);
					leve2=1;
					LevelsLocks[1].sprite=Uncked;
					LevelsLocks[3].sprite=Uncked;
				}else if(PlayerPrefs.GetInt("Score11")>=2500){
					StarsEasy.sprite=StarsSprites[2];
					LocksIcons[1].SetActive(false);
					leve2=1;
					LevelsLocks[1].sprite=Uncked;
					LevelsLocks[3].sprite=Uncked;
				}else if(PlayerPrefs.GetInt("Score11")>=2000){
					StarsEasy.sprite=StarsSprites[1];
					LocksIcons[1].SetActive(false);
					leve2=1;
					LevelsLocks[1].sprite=Uncked;
					LevelsLocks[3].sprite=Uncked;
				}else if(PlayerPrefs.GetInt("Score11")>=1500){
					StarsEasy.sprite=StarsSprites[0];
					LevelsLocks[1].sprite=Uncked;
					LevelsLocks[3].sprite=Uncked;
			}
			
			
			
			// Normal opens lock 2 and hides icon 2 from 2000 upwards; 1500 to 1999 only sets the
			// lowest star sprite.
			if(PlayerPrefs.GetInt("Score12")>=3850){
					StarsNormal.sprite=StarsSprites[5];
					LocksIcons[2].SetActive(false);
					LevelsLocks[2].sprite=Uncked;
				}else if(PlayerPrefs.GetInt("Score12")>=3300){
					StarsNormal.sprite=StarsSprites[4];
					LocksIcons[2].SetActive(false);
					LevelsLocks[2].sprite=Uncked;
				}else if(PlayerPrefs.GetInt("Score12")>=3000){
					StarsNormal.sprite=StarsSprites[3];
					LocksIcons[2].SetActive(false);
					LevelsLocks[2].sprite=Uncked;
				}else if(PlayerPrefs.GetInt("Score12")>=2500){
					StarsNormal.sprite=StarsSprites[2];
					LocksIcons[2].SetActive(false);
					LevelsLocks[2].sprite=Uncked;
				}else if(PlayerPrefs.GetInt("Score12")>=2000){
					StarsNormal.sprite=StarsSprites[1];
					LocksIcons[2].SetActive(false);
					LevelsLocks[2].sprite=Uncked;
				}else if(PlayerPrefs.GetInt("Score12")>=1500){
					StarsNormal.sprite=StarsSprites[0];
			}

			// Hard only changes its star sprite and icon 2, which it shares with Normal, so either
			// score of 2000 or more hides that icon.
			if(PlayerPrefs.GetInt("Score13")>=3850){
					StarsHard.sprite=StarsSprites[5];
					LocksIcons[2].SetActive(false);
				}else if(PlayerPrefs.GetInt("Score13")>=3300){
					StarsHard.sprite=StarsSprites[4];
					LocksIcons[2].SetActive(false);
				}else if(PlayerPrefs.GetInt("Score13")>=3000){
					StarsHard.sprite=StarsSprites[3];
					LocksIcons[2].SetActive(false);
				}else if(PlayerPrefs.GetInt("Score13")>=2500){
					StarsHard.sprite=StarsSprites[2];
					LocksIcons[2].SetActive(false);
				}else if(PlayerPrefs.GetInt("Score13")>=2000){
					StarsHard.sprite=StarsSprites[1];
					LocksIcons[2].SetActive(false);
				}else if(PlayerPrefs.GetInt("Score13")>=1500){
					StarsHard.sprite=StarsSprites[0];
			}
			
		}
	else
		if(level==2 && leve2==1){
			
			
			LocksIcons[0].SetActive(false);
			
				// An Easy score of 2000 or more unlocks locks 4 and 6 and sets leve3.
				if(PlayerPrefs.GetInt("Score21")>=4000){
					StarsEasy.sprite=StarsSprites[5];
					LocksIcons[1].SetActive(false);
					LevelsLocks[4].sprite=Uncked;
					LevelsLocks[6].sprite=Uncked;
					leve3=1;
				}else if(PlayerPrefs.GetInt("Score21")>=3500){
					StarsEasy.sprite=StarsSprites[4];
					LocksIcons[1].SetActive(false);
					LevelsLocks[4].sprite=Uncked;
					LevelsLocks[6].sprite=Uncked;
					leve3=1;
				}else if(PlayerPrefs.GetInt("Score21")>=3000){
					StarsEasy.sprite=StarsSprites[3];
					LocksIcons[1].SetActive(false);
					LevelsLocks[4].sprite=Uncked;
					LevelsLocks[6].sprite=Uncked;
					leve3=1;
				}else if(PlayerPrefs.GetInt("Score21")>=2500){
					StarsEasy.sprite=StarsSprites[2];
					LocksIcons[1].SetActive(false);
					LevelsLocks[4].sprite=Uncked;
					LevelsLocks[6].sprite=Uncked;
					leve3=1;
				}else if(PlayerPrefs.GetInt("Score21")>=2000){
					StarsEasy.sprite=StarsSprites[1];
					LocksIcons[1].SetActive(false);
					LevelsLocks[4].sprite=Uncked;
					LevelsLocks[6].sprite=Uncked;
					leve3=1;
				}else if(PlayerPrefs.GetInt("Score21")<=500){
					StarsEasy.sprite=StarsSprites[0];
			}
			// Normal unlocks lock 5.
			if(PlayerPrefs.GetInt("Score22")>=4000){
					StarsNormal.sprite=StarsSprites[5];
					LocksIcons[2].SetActive(false);
					LevelsLocks[5].sprite=Uncked;
				}else if(PlayerPrefs.GetInt("Score22")>=3500){
					StarsNormal.sprite=StarsSprites[4];
					LocksIcons[2].SetActive(false);
					LevelsLocks[5].sprite=Uncked;
				}else if(PlayerPrefs.GetInt("Score22")>=3000){
					StarsNormal.sprite=StarsSprites[3];
					LocksIcons[2].SetActive(false);
					LevelsLocks[5].sprite=Uncked;
				}else if(PlayerPrefs.GetInt("Score22")>=2500){
					StarsNormal.sprite=StarsSprites[2];
					LocksIcons[2].SetActive(false);
					LevelsLocks[5].sprite=Uncked;
				}else if(PlayerPrefs.GetInt("Score22")>=2000){
					StarsNormal.sprite=StarsSprites[1];
					LocksIcons[2].SetActive(false);
					LevelsLocks[5].sprite=Uncked;
				}else if(PlayerPrefs.GetInt("Score22")<=500){
					StarsNormal.sprite=StarsSprites[0];
			}
			if(PlayerPrefs.GetInt("Score23")>=4000){
					StarsHard.sprite=StarsSprites[5];
					LocksIcons[2].SetActive(false);
				}else if(PlayerPrefs.GetInt("Score23")>=3500){
					StarsHard.sprite=StarsSprites[4];
					LocksIcons[2].SetActive(false);
				}else if(PlayerPrefs.GetInt("Score23")>=3000){
					StarsHard.sprite=StarsSprites[3];
					LocksIcons[2].SetActive(false);
				}else if(PlayerPrefs.GetInt("Score23")>=2500){
					StarsHard.sprite=StarsSprites[2];
					LocksIcons[2].SetActive(false);
				}else if(PlayerPrefs.GetInt("Score23")>=2000){
					StarsHard.sprite=StarsSprites[1];
					LocksIcons[2].SetActive(false);
				}else if(PlayerPrefs.GetInt("Score23")<=500){
					StarsHard.sprite=StarsSprites[0];
			}
		}
	else
		if(level==3 && leve3==1){
			
				
				LocksIcons[0].SetActive(false);
			
				if(PlayerPrefs.GetInt("Score31")>=4100){
					StarsEasy.sprite=StarsSprites[5];
					LocksIcons[1].SetActive(false);
					LevelsLocks[9].sprite=Uncked;
					LevelsLocks[7].sprite=Uncked;
					leve4=1;
				}else if(PlayerPrefs.GetInt("Score31")>=3500){
					StarsEasy.sprite=StarsSprites[4];
					LocksIcons[1].SetActive(false);
					LevelsLocks[9].sprite=Uncked;
					LevelsLocks[7].sprite=Uncked;
					leve4=1;
				}else if(PlayerPrefs.GetInt("Score31")>=3000){
					StarsEasy.sprite=StarsSprites[3];
					LocksIcons[1].SetActive(false);
					LevelsLocks[9].sprite=Uncked;
					LevelsLocks[7].sprite=Uncked;
					leve4=1;
				}else if(PlayerPrefs.GetInt("Score31")>=2500){
					StarsEasy.sprite=StarsSprites[2];
					LocksIcons[1].SetActive(false);
					LevelsLocks[9].sprite=Uncked;
					LevelsLocks[7].sprite=Uncked;
					leve4=1;
				}else if(PlayerPrefs.GetInt("Score31")>=2000){
					StarsEasy.sprite=StarsSprites[1];
					LocksIcons[1].SetActive(false);
					LevelsLocks[9].sprite=Uncked;
					LevelsLocks[7].sprite=Uncked;
					leve4=1;
				}else if(PlayerPrefs.GetInt("Score31")<=500){
					StarsEasy.sprite=StarsSprites[0];
			}
			if(PlayerPrefs.GetInt("Score32")>=4100){
					StarsNormal.sprite=StarsSprites[5];
					LocksIcons[2].SetActive(false);
					LevelsLocks[8].sprite=Uncked;
				}else if(PlayerPrefs.GetInt("Score32")>=3500){
					StarsNormal.sprite=StarsSprites[4];
					LocksIcons[2].SetActive(false);
					LevelsLocks[8].sprite=Uncked;
				}else if(PlayerPrefs.GetInt("Score32")>=3000){
					StarsNormal.sprite=StarsSprites[3];
					LocksIcons[2].SetActive(false);
					LevelsLocks[8].sprite=Uncked;
				}else if(PlayerPrefs.GetInt("Score32")>=2500){
					StarsNormal.sprite=StarsSprites[2];
					LocksIcons[2].SetActive(false);
					LevelsLocks[8].sprite=Uncked;
				}else if(PlayerPrefs.GetInt("Score32")>=2000){
					StarsNormal.sprite=StarsSprites[1];
					LocksIcons[2].SetActive(false);
					LevelsLocks[8].sprite=Uncked;
				}else if(PlayerPrefs.GetInt("Score32")<=500){
					StarsNormal.sprite=StarsSprites[0];
			}
			if(PlayerPrefs.GetInt("Score33")>=4100){
					StarsHard.sprite=StarsSprites[5];
					LocksIcons[2].SetActive(false);
				}else if(PlayerPrefs.GetInt("Score33")>=3500){
					StarsHard.sprite=StarsSprites[4];
					LocksIcons[2].SetActive(false);
				}else if(PlayerPrefs.GetInt("Score33")>=3000){
					StarsHard.sprite=StarsSprites[3];
					LocksIcons[2].SetActive(false);
				}else if(PlayerPrefs.GetInt("Score33")>=2500){
					StarsHard.sprite=StarsSprites[2];
					LocksIcons[2].SetActive(false);
				}else if(PlayerPrefs.GetInt("Score33")>=2000){
					StarsHard.sprite=StarsSprites[1];
					LocksIcons[2].SetActive(false);
				}else if(PlayerPrefs.GetInt("Score33")<=500){
					StarsHard.sprite=StarsSprites[0];
			}
		}
	else
		if(level==4 && leve4==1){
			
			
			LocksIcons[0].SetActive(false);

				if(PlayerPrefs.GetInt("Score41")>=4000){
					StarsEasy.sprite=StarsSprites[5];
					LocksIcons[1].SetActive(false);
					leve5=1;
					LevelsLocks[12].sprite=Uncked;
					LevelsLocks[10].sprite=Uncked;
				}else if(PlayerPrefs.GetInt("Score41")>=3500){
					StarsEasy.sprite=StarsSprites[4];
					LocksIcons[1].SetActive(false);
					LevelsLocks[12].sprite=Uncked;
					LevelsLocks[10].sprite=Uncked;
					leve5=1;
				}else if(PlayerPrefs.GetInt("Score41")>=3000){
					StarsEasy.sprite=StarsSprites[3];
					LocksIcons[1].SetActive(false);
					LevelsLocks[12].sprite=Uncked;
					LevelsLocks[10].sprite=Uncked;
					leve5=1;
				}else if(PlayerPrefs.GetInt("Score41")>=2500){
					StarsEasy.sprite=StarsSprites[2];
					LocksIcons[1].SetActive(false);
					LevelsLocks[12].sprite=Uncked;
					LevelsLocks[10].sprite=Uncked;
					leve5=1;
				}else if(PlayerPrefs.GetInt("Score41")>=2000){
					StarsEasy.sprite=StarsSprites[1];
					LocksIcons[1].SetActive(false);
					LevelsLocks[12].sprite=Uncked;
					LevelsLocks[10].sprite=Uncked;
					leve5=1;
				}else if(PlayerPrefs.GetInt("Score41")<=500){
					StarsEasy.sprite=StarsSprites[0];
			}
			if(PlayerPrefs.GetInt("Score42")>=4000){
					StarsNormal.sprite=StarsSprites[5];
					LocksIcons[2].SetActive(false);
					LevelsLocks[11].sprite=Uncked;
				}else if(PlayerPrefs.GetInt("Score42")>=3500){
					StarsNormal.sprite=StarsSprites[4];
					LocksIcons[2].SetActive(false);
					LevelsLocks[11].sprite=Uncked;
				}else if(PlayerPrefs.GetInt("Score42")>=3000){
					StarsNormal.sprite=StarsSprites[3];
					LocksIcons[2].SetActive(false);
					LevelsLocks[11].sprite=Uncked;
				}else if(PlayerPrefs.GetInt("Score42")>=2500){
					StarsNormal.sprite=StarsSprites[2];
					LocksIcons[2].SetActive(false);
					LevelsLocks[11].sprite=Uncked;
				}else if(PlayerPrefs.GetInt("Score42")>=2000){
					StarsNormal.sprite=StarsSprites[1];
					LocksIcons[2].SetActive(false);
					LevelsLocks[11].sprite=Uncked;
				}else if(PlayerPrefs.GetInt("Score42")<=500){
					StarsNormal.sprite=StarsSprites[0];
			}
			if(PlayerPrefs.GetInt("Score43")>=4000){
					StarsHard.sprite=StarsSprites[5];
					LocksIcons[2].SetActive(false);
				}else if(PlayerPrefs.GetInt("Score43")>=3500){
					StarsHard.sprite=StarsSprites[4];
					LocksIcons[2].SetActive(false);
				}else if(PlayerPrefs.GetInt("Score43")>=3000){
					StarsHard.sprite=StarsSprites[3];
					LocksIcons[2].SetActive(false);
				}else if(PlayerPrefs.GetInt("Score43")>=2500){
					StarsHard.sprite=StarsSprites[2];
					LocksIcons[2].SetActive(false);
				}else if(PlayerPrefs.GetInt("Score43")>=2000){
					StarsHard.sprite=StarsSprites[1];
					LocksIcons[2].SetActive(false);
				}else if(PlayerPrefs.GetInt("Score43")<=500){
					StarsHard.sprite=StarsSprites[0];
			}
		}
	else
		if(level==5 && leve5==1){
			
			LocksIcons[0].SetActive(false);
			
				if(PlayerPrefs.GetInt("Score51")>=3600){
					StarsEasy.sprite=StarsSprites[5];
					LocksIcons[1].SetActive(false);
					LevelsLocks[13].sprite=Uncked;
				}else if(PlayerPrefs.GetInt("Score51")>=3200){
					StarsEasy.sprite=StarsSprites[4];
					LocksIcons[1].SetActive(false);
					LevelsLocks[13].sprite=Uncked;
				}else if(PlayerPrefs.GetInt("Score51")>=2800){
					StarsEasy.sprite=StarsSprites[3];
					LocksIcons[1].SetActive(false);
					LevelsLocks[13].sprite=Uncked;
				}else if(PlayerPrefs.GetInt("Score51")>=2000){
					StarsEasy.sprite=StarsSprites[2];
					LocksIcons[1].SetActive(false);
					LevelsLocks[13].sprite=Uncked;
				}else if(PlayerPrefs.GetInt("Score51")>=1000){
					StarsEasy.sprite=StarsSprites[1];
					LocksIcons[1].SetActive(false);
					LevelsLocks[13].sprite=Uncked;
				}else if(PlayerPrefs.GetInt("Score51")<=500){
					StarsEasy.sprite=StarsSprites[0];
			}
			if(PlayerPrefs.GetInt("Score52")>=3600){
					StarsNormal.sprite=StarsSprites[5];
					LocksIcons[2].SetActive(false);
					LevelsLocks[14].sprite=Uncked;
				}else if(PlayerPrefs.GetInt("Score52")>=3200){
					StarsNormal.sprite=StarsSprites[4];
					LocksIcons[2].SetActive(false);
					LevelsLocks[14].sprite=Uncked;
				}else if(PlayerPrefs.GetInt("Score52")>=2800){
					StarsNormal.sprite=StarsSprites[3];
					LocksIcons[2].SetActive(false);
					LevelsLocks[14].sprite=Uncked;
				}else if(PlayerPrefs.GetInt("Score52")>=2000){
					StarsNormal.sprite=StarsSprites[2];
					LocksIcons[2].SetActive(false);
					LevelsLocks[14].sprite=Uncked;
				}else if(PlayerPrefs.GetInt("Score52")>=1000){
					StarsNormal.sprite=StarsSprites[1];
					LocksIcons[2].SetActive(false);
					LevelsLocks[14].sprite=Uncked;
				}else if(PlayerPrefs.GetInt("Score52")<=500){
					StarsNormal.sprite=StarsSprites[0];
			}
			if(PlayerPrefs.GetInt("Score53")>=3600){
					StarsHard.sprite=StarsSprites[5];
					LocksIcons[2].SetActive(false);
				}else if(PlayerPrefs.GetInt("Score53")>=3200){
					StarsHard.sprite=StarsSprites[4];
					LocksIcons[2].SetActive(false);
				}else if(PlayerPrefs.GetInt("Score53")>=2800){
					StarsHard.sprite=StarsSprites[3];
					LocksIcons[2].SetActive(false);
				}else if(PlayerPrefs.GetInt("Score53")>=2000){
					StarsHard.sprite=StarsSprites[2];
					LocksIcons[2].SetActive(false);
				}else if(PlayerPrefs.GetInt("Score53")>=1000){
					StarsHard.sprite=StarsSprites[1];
					LocksIcons[2].SetActive(false);
				}else if(PlayerPrefs.GetInt("Score53")<=500){
					StarsHard.sprite=StarsSprites[0];
			}
		}
	}
	/// <summary>
	/// Hides the stars panel, waits 0.3 seconds of scaled time and shows it again; each swipe
	/// starts its own copy.
	/// </summary>
	IEnumerator Waitxx(){
		StarsUi.SetActive(false);
		yield return new WaitForSeconds (0.3f);
		StarsUi.SetActive(true);

	}
}
