/*
 * Runs the upgrade store over DataStore.current: it shows the balance, marks owned items at start,
 * and switches between four category panels with a close and open animation. Each buy handler
 * checks the balance and the tier chain, subtracts the cost from points, hides the item's Cost
 * child, turns the item white and sets its owned flag. It then selects that tier whenever the tier
 * is owned. Leaving through LevelSelect or Back saves DataStore before the next scene loads.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class StoreManager : MonoBehaviour {


	#region gunner
	/// <summary>
	/// Groups each category's scene objects and prices so they show as one block in the inspector.
	/// </summary>
	[System.Serializable]
	public class GunnerOptions{
		
		/// <summary>
		/// Panel shown while this category is chosen; GunnerClicked tests whether it is active.
		/// </summary>
		public GameObject gunnerAttachments;


		public Image dual;
		public Image triple;
		public Image quad;

		/// <summary>
		/// Prices in points. The dual price applies only when tier 1 is unowned.
		/// </summary>
		public int dualCost ;
		public int tripleCost ;
		public int quadCost ;

	}

	public GunnerOptions go;
	#endregion

	#region primary

	[System.Serializable]
	public class PrimaryOptions{
		public GameObject primaryAttachments;

		public Image dualPod;
		public Image triplePod;
		public Image minigun;
		public Image miLike;
		public Image havocLike;

		public int dualCost ;
		public int tripleCost ;
		public int miniCost ;
		public int miCost ;
		public int havocCost ;
	}

	public PrimaryOptions po;
	#endregion

	#region Bombardment

	[System.Serializable]
	public class BombardmentOptions{
		public GameObject bombardmentAttachments;

		public Image rbk;
		public Image m17;
		public Image shturm;
		public int rbkCost ;
		public int m17Cost ;
		public int shturmCost ;
	}

	public BombardmentOptions bo;


	#endregion

	#region Camo

	[System.Serializable]
	public class CamoOptions{
		public GameObject camoChoices;

		public Image frst;
		public Image scnd;
		public Image thrd;
		public Image frth;
		public int frstCost ;
		public int scndCost ;
		public int thrdCost ;
		public int frthCost ;

	}

	public CamoOptions co;


	#endregion

	#region animation

	/// <summary>
	/// stuff animates the item panel with the Close and Open triggers; fade covers scene changes
	/// with In and Out.
	/// </summary>
	public Animator stuff;
	public Animator fade;
	/// <summary>
	/// Seconds between closing and reopening the panel; the category switch happens in that gap.
	/// </summary>
	public float timeToWait;

	#endregion

	#region points
	public Text points;

	#endregion


	/// <summary>
	/// Runs before Start; DataStore.current must already be set by then, or this throws.
	/// </summary>
	void Awake ( ) {


		points.text = DataStore.current.points.ToString();


	}


	// Use this for initialization
	IEnumerator Start () {



		// Owned items are marked before the fade-out starts, so they already look unlocked once
		// visible.
		InitializeStore ();
		yield return new WaitForSeconds (0.2f);
		fade.SetTrigger ("Out");

		yield return new WaitForSeconds (0.2f);
		fade.gameObject.SetActive (false);
		stuff.SetTrigger ("Open");

	}

	/// <summary>
	/// Only tier 2 and higher items and the camos are refreshed from saved flags. Tier 1 images
	/// keep their scene setup. A purchasable item needs a child named "Cost", or FindChild
	/// returns null and this throws.
	/// </summary>
	void  InitializeStore(){
		// Uses the same hide-Cost and white-color steps as a purchase, so owned items look the
		// same as just after buying.
		if (DataStore.current.gunner2) {
			go.triple.transform.FindChild ("Cost").gameObject.SetActive (false);
			go.triple.color = Color.white;
		}
		if (DataStore .current.gunner3)
		{
			go.quad.transform.FindChild ("Cost").gameObject.SetActive (false);
			go.quad.color = Color.white;


		}

		if (DataStore .current.primary2)
		{
			po.triplePod.transform.FindChild ("Cost").gameObject.SetActive (false);
			po.triplePod.color = Color.white;
		}
		if (DataStore .current.primary3)
		{
			po.minigun.transform.FindChild ("Cost").gameObject.SetActive (false);
			po.minigun.color = Color.white;
		}
		if (DataStore .current.primary4)
		{
			po.miLike.transform.FindChild ("Cost").gameObject.SetActive (false);
			po.miLike.color = Color.white;
		}
		if (DataStore .current.primary5)
		{
			po.havocLike.transform.FindChild ("Cost").gameObject.SetActive (false);
			po.havocLike.color = Color.white;
		}
		if (DataStore .current.bombardment2) {
			bo.m17.transform.FindChild ("Cost").gameObject.SetActive (false);
			bo.m17.color = Color.white;
		}

		if (DataStore .current.bombardment3) {
			bo.shturm.transform.FindChild ("Cost").gameObject.SetActive (false);
			bo.shturm.color = Color.white;
		}

		if (DataStore .current.camo1) {
			co.frst.transform.FindChild ("Cost").gameObject.SetActive (false);
			co.frst.color = Color.white;
		}
		if (DataStore .current.camo2) {
			co.scnd.transform.FindChild ("Cost").gameObject.SetActive (false);
			co.scnd.color = Color.white;
		}
		if (DataStore .current.camo3) {
			co.thrd.transform.FindChild ("Cost").gameObject.SetActive (false);
			co.thrd.color = Color.white;
		}
		if (DataStore .current.camo4) {
			co.frth.transform.FindChild ("Cost").gameObject.SetActive (false);
			co.frth.color = Color.white;
		}

	}
	#region ButtonEvents
	/// <summary>
	/// Save runs before the delayed load, so purchases made here are on disk when the next scene
	/// starts.
	/// </summary>
	public void LevelSelect(){
		fade.gameObject.SetActive (true);
		fade.SetTrigger ("In");
		DataStore.current.Save ();

		StartCoroutine(LoadLevel("LevelsChoise"));
	}

	public void Back(){
		fade.gameObject.SetActive (true);
		fade.SetTrigger ("In");
		DataStore.current.Save ();

		StartCoroutine (LoadLevel ("MainMenu"));
	}

	/// <summary>
	/// The 0.2 second wait lets the fade-in trigger play before the scene switches.
	/// </summary>
	IEnumerator LoadLevel(string levelToLoad){
		yield return new WaitForSeconds (0.2f);
		Application.LoadLevel (levelToLoad);

	}

	/// <summary>
	/// Ignored while the gunner panel is already shown. Clicks on two different categories within
	/// timeToWait start two coroutines, and the later one's panel ends up active.
	/// </summary>
	public void GunnerClicked(){

		if (!go.gunnerAttachments.activeInHierarchy) {
			StartCoroutine (Gunner ());
		}
	}

	public void PrimarySelected(){
		if (!po.primaryAttachments.activeInHierarchy) {
			StartCoroutine (Primary ());
		}
	}

	public void BombardmentSelected(){
		if (!bo.bombardmentAttachments.activeInHierarchy) {
			StartCoroutine (Bombardment ());
		}
	}

	public void CamoSelected(){
		if (!co.camoChoices.activeInHierarchy) {
			StartCoroutine (Camo ());
		}
	}



	#endregion
	#region Menu With animation
	/// <summary>
	/// Close plays, the panels swap after timeToWait, then Open shows the chosen one; only the
	/// chosen panel is left active.
	/// </summary>
	IEnumerator Gunner(){
		stuff.SetTrigger ("Close");	
		yield return new WaitForSeconds (timeToWait);

		go.gunnerAttachments.SetActive (true);
		po.primaryAttachments.SetActive (false);
		bo.bombardmentAttachments.SetActive (false);
		co.camoChoices.SetActive (false);
		stuff.SetTrigger ("Open");
	}


	IEnumerator Primary(){
		stuff.SetTrigger ("Close");	
		yield return new WaitForSeconds (timeToWait);

		go.gunnerAttachments.SetActive (false);
		po.primaryAttachments.SetActive (true);
		bo.bombardmentAttachments.SetActive (false);
		co.camoChoices.SetActive (false);
		stuff.SetTrigger ("Open");
	}


	IEnumerator Bombardment(){
		stuff.SetTrigger ("Close");	
		yield return new WaitForSeconds (timeToWait);

		go.gunnerAttachments.SetActive (false);
		po.primaryAttachments.SetActive (false);
		bo.bombardmentAttachments.SetActive (true);
		co.camoChoices.SetActive (false);
		stuff.SetTrigger ("Open");
	}


	IEnumerator Camo(){
		stuff.SetTrigger ("Close");	
		yield return new WaitForSeconds (timeToWait);

		go.gunnerAttachments.SetActive (false);
		po.primaryAttachments.SetActive (false);
		bo.bombardmentAttachments.SetActive (false);
		co.camoChoices.SetActive (true);
		stuff.SetTrigger ("Open");
	}


	#endregion
	#region Gunner2
	/// <summary>
	/// Buys only when gunner1 is false. While gunner1 is owned, as it is by default, a click just
	/// selects index 0.
	/// </summary>
	public void DoubleBarrelSelected(){
		if (DataStore.current.points >= go.dualCost && !DataStore.current.gunner1)
		{
			DataStore .current.points -= go.dualCost;
			points.text = DataStore.current.points.ToString();
			go.dual.transform.FindChild ("Cost").gameObject.SetActive (false);
			go.dual.color = Color.white;
			DataStore.current.gunner1 = true;
		}
		if(DataStore .current.gunner1){
			
			DataStore.current.gunner =0;
		}
	}

	/// <summary>
	/// The chain needs the previous tier owned and selected. With gunner 0, gunner1 owned and
	/// enough points, it buys, and the block below selects index 1. While quad (index 2) is
	/// selected, an unowned triple cannot be bought until dual is selected again.
	/// </summary>
	public void TripleBarrelSelected(){
		if (DataStore.current.points >= go.tripleCost && DataStore.current.gunner1 && DataStore .current.gunner == 0)
		{
			print ("xmxmxmxmx");
			DataStore .current.points -= go.tripleCost;
			points.text = DataStore.current.points.ToString();
			go.triple.transform.FindChild ("Cost").gameObject.SetActive (false);
			go.triple.color = Color.white;
			DataStore.current.gunner2 = true;


			// This fixed 500 is applied separately from tripleCost. DataStore.Awake copies
			// StarsPoint into points, so this figure decides the balance shown after a restart.
			PlayerPrefs.SetInt ("StarsPoint", PlayerPrefs.GetInt ("StarsPoint")-500);
		}
		// Runs even when no purchase happened, so clicking an owned item just selects it.
		if(DataStore.current.gunner2){
			DataStore.current.gunner =1;
			print ("xmxmxmxmx");
		}
	}

	public void QuadBarrelSelected(){
		if (DataStore.current.points >= go.quadCost && DataStore.current.gunner2 && DataStore .current.gunner == 1)
		{
			DataStore .current.points -= go.quadCost;
			points.text = DataStore.current.points.ToString();
			go.quad.transform.FindChild ("Cost").gameObject.SetActive (false);
			go.quad.color = Color.white;
			DataStore.current.gunner3 = true;


			PlayerPrefs.SetInt ("StarsPoint", PlayerPrefs.GetInt ("StarsPoint")-750);
		}
		if(DataStore.current.gunner3){
			DataStore.current.gunner =2;
		}

	}
	#endregion
	#region primary2
	/// <summary>
	/// Like the other tier 1 handlers and the camo handlers, this changes only points and not
	/// StarsPoint.
	/// </summary>
	public void DoubleGunpodSelected(){
		if (DataStore.current.points >= po.dualCost && !DataStore.current.primary1 )
		{
			DataStore.current.points -= po.dualCost;
			points.text = DataStore.current.points.ToString();
			po.dualPod.transform.FindChild ("Cost").gameObject.SetActive (false);
			po.dualPod.color = Color.white;
			DataStore.current.primary1 = true;
		}
		if(DataStore.current.primary1){
			DataStore.current.primary =0;
		}
	}

	/// <summary>
	/// Tier 2 of the primary chain; the check primary == 0 means the dual pod must be the selected
	/// item.
	/// </summary>
	public void TripleQuadBarrelsSelected(){
		if (DataStore.current.points >= po.tripleCost && DataStore.current.primary1 && DataStore.current .primary == 0 )
		{
			DataStore .current.points -= po.tripleCost;
			points.text = DataStore.current.points.ToString();
			po.triplePod.transform.FindChild ("Cost").gameObject.SetActive (false);
			po.triplePod.color = Color.white;
			DataStore.current.primary2 = true;

			PlayerPrefs.SetInt ("StarsPoint", PlayerPrefs.GetInt ("StarsPoint")-750);
		}
		if(DataStore.current.primary2)
		{
			DataStore.current.primary =1;
		}
	}

	public void MinigunSelected()
	{
		if (DataStore.current.points >= po.miniCost && DataStore.current.primary2 && DataStore .current.primary == 1)
		{
			DataStore .current.points -= po.miniCost;
			points.text = DataStore.current.points.ToString();
			po.minigun.transform.FindChild ("Cost").gameObject.SetActive (false);
			po.minigun.color = Color.white;
			DataStore.current.primary3 = true;


			// Each primary step lowers StarsPoint by its own fixed amount: 750, 1000, 1500 and
			// 2000 for tiers 2 to 5.
			PlayerPrefs.SetInt ("StarsPoint", PlayerPrefs.GetInt ("StarsPoint")-1000);
		}
		if(DataStore.current.primary3){

			DataStore.current.primary =2;
		}

	}

	public void HindLikeSelected()
	{
		if (DataStore.current.points >= po.miCost && DataStore.current.primary3 && DataStore .current.primary == 2)
		{
			
			DataStore .current.points -= po.miCost;
			points.text = DataStore.current.points.ToString();
			po.miLike.transform.FindChild ("Cost").gameObject.SetActive (false);
			po.miLike.color = Color.white;
			DataStore.current.primary4 = true;


			PlayerPrefs.SetInt ("StarsPoint", PlayerPrefs.GetInt ("StarsPoint")-1500);
		}
		if(DataStore.current.primary4){

			DataStore.current.primary =3;
		}

	}

	public void HavocLikeSelected()
	{
		if (DataStore.current.points >= po.havocCost && DataStore.current.primary4 && DataStore .current.primary == 3)
		{
			DataStore .current.points -= po.havocCost;
			points.text = DataStore.current.points.ToString();
			po.havocLike.transform.FindChild ("Cost").gameObject.SetActive (false);
			po.havocLike.color = Color.white;
			DataStore.current.primary5 = true;

			PlayerPrefs.SetInt ("StarsPoint", PlayerPrefs.GetInt ("StarsPoint")-2000);
		}
		if(DataStore.current.primary5){
			DataStore.current.primary =4;
		}
	}





	#endregion
	#region Bombardment3

	/// <summary>
	/// Bombardment follows the same chain with indices 0 to 2; M17 takes 1000 and Shturm 2000 from
	/// StarsPoint.
	/// </summary>
	public void RBKSelected()
	{
		if (DataStore.current.points >= bo.rbkCost && !DataStore.current.bombardment1)
		{
			DataStore.current.points -= bo.rbkCost;
			points.text = DataStore.current.points.ToString();
			bo.rbk.transform.FindChild ("Cost").gameObject.SetActive (false);
			bo.rbk.color = Color.white;
			DataStore.current.bombardment1 = true;
		}
		if(DataStore .current.bombardment1){
			DataStore.current.bombardment =0;
		}

	}


	public void M17Selected()
	{

		if (DataStore.current.points >= bo.m17Cost && DataStore.current.bombardment1 && DataStore .current.bombardment == 0)
		{
			DataStore .current.points -= bo.m17Cost;
			points.text = DataStore.current.points.ToString();
			bo.m17.transform.FindChild ("Cost").gameObject.SetActive (false);
			bo.m17.color = Color.white;
			DataStore.current.bombardment2 = true;

			PlayerPrefs.SetInt ("StarsPoint", PlayerPrefs.GetInt ("StarsPoint")-1000);

		}
		if(DataStore.current.bombardment2){
			DataStore.current.bombardment =1;
		}
	}


	public void ShturmSelected()
	{
		if (DataStore.current.points >= bo.shturmCost && DataStore.current.bombardment2 && DataStore .current.bombardment == 1)
		{
			DataStore.current.points -= bo.shturmCost;
			points.text = DataStore.current.points.ToString();
			bo.shturm.transform.FindChild ("Cost").gameObject.SetActive (false);
			bo.shturm.color = Color.white;
			DataStore.current.bombardment3 = true;
			PlayerPrefs.SetInt ("StarsPoint", PlayerPrefs.GetInt ("StarsPoint")-2000);

		}
		if(DataStore.current.bombardment3){
			DataStore.current.bombardment =2;
		}

	}

	#endregion

	#region Camo3

	/// <summary>
	/// Camos have no chain: each can be bought on its own while unowned, and owning one selects its
	/// index from 0 to 3.
	/// </summary>
	public void CFrstSelected()
	{
		if (DataStore.current.points >= co.frstCost && !DataStore.current.camo1)
		{
			DataStore.current.points -= co.frstCost;
			points.text = DataStore.current.points.ToString();
			co.frst.transform.FindChild ("Cost").gameObject.SetActive (false);
			co.frst.color = Color.white;
			DataStore.current.camo1 = true;
		}
		if(DataStore.current.camo1){
			DataStore.current.camo =0;
		}

	}

	public void CScndSelected()
	{
		if (DataStore.current.points >= co.scndCost && !DataStore.current.camo2)
		{
			DataStore.current.points -= co.scndCost;
			points.text = DataStore.current.points.ToString();
			co.scnd.transform.FindChild ("Cost").gameObject.SetActive (false);
			co.scnd.color = Color.white;
			DataStore.current.camo2 = true;
		}
		if(DataStore.current.camo2){
			DataStore.current.camo =1;
		}

	}



	public void CThrdSelected()
	{
		if (DataStore.current.points >= co.thrdCost && !DataStore.current.camo3)
		{
			DataStore.current.points -= co.thrdCost;
			points.text = DataStore.current.points.ToString();
			co.thrd.transform.FindChild ("Cost").gameObject.SetActive (false);
			co.thrd.color = Color.white;
			DataStore.current.camo3 = true;
		}
		if(DataStore.current.camo3){
			DataStore.current.camo =2;
		}

	}




	public void CFrthSelected()
	{
		if (DataStore.current.points >= co.frthCost && !DataStore.current.camo4)
		{
			DataStore.current.points -= co.frthCost;
			points.text = DataStore.current.points.ToString();
			co.frth.transform.FindChild ("Cost").gameObject.SetActive (false);
			co.frth.color = Color.white;
			DataStore.current.camo4 = true;
		}
		// Clicking any owned camo switches the selection to it, whichever camo was bought last.
		if(DataStore.current.camo4){
			DataStore.current.camo =3;
		}
	}

	#endregion



}
