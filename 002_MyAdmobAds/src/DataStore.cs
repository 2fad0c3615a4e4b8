/*
 * Keeps the player's progress in one scene object that makes itself the static current instance,
 * and saves it to a binary file under the persistent data path. Awake first applies the DeleteAll
 * and AdMoneyForTest inspector switches. It then loads the file, replaces points with the
 * StarsPoint PlayerPrefs value and writes the result back. PlayerInfo is the record on disk: Save
 * copies every field into it and writes a header string followed by its values, and Load reads
 * them back only when the header matches. SetWeaponsData then turns the owned upgrade flags into
 * weapon numbers in PlayerPrefs.
 */
using System;
using System.IO;
using UnityEngine;

public class DataStore : MonoBehaviour {

	/// <summary>
	/// Written before the record and compared on load, so a file whose first string differs is
	/// ignored. Changing this value makes older saves unreadable, and a changed PlayerInfo layout
	/// is only kept apart from old files by a new value here.
	/// </summary>
	private const string SaveHeader = "PlayerInfo1";

	/// <summary>
	/// Set by the first DataStore whose Awake runs; later instances leave it pointing at that first
	/// one.
	/// </summary>
	public static DataStore current;

	//how many stars
	public float points;
	/// <summary>
	/// Selected tier index per category as StoreManager sets it: 0 to 2 for gunner, 0 to 4 for
	/// primary, 0 to 2 for bombardment and 0 to 3 for camo.
	/// </summary>
	public  int gunner;
	public  int primary;
	public  int bombardment;
	public  int camo;

  
	public  bool level2;
	public  bool level3;
	public  bool level4;
	public  bool level5;



	public  bool gunner2;
	public  bool gunner3;

	public  bool primary2;
	public  bool primary3;
	public  bool primary4;
	public  bool primary5;

	public  bool bombardment2;
	public  bool bombardment3;

	public  bool camo1;
	public  bool camo2;
	public  bool camo3;
	public  bool camo4;

	// 0 is easy - 1 is meduim - 2 is hard
	public  int defficulty;
	/// <summary>
	/// Inspector switch: when set, every Awake of this object resets progress and StarsPoint to
	/// defaults and saves over the file.
	/// </summary>
	public bool DeleteAll;

	void Start()
	{
		
		
	}
	/// <summary>
	/// When set, Awake sets StarsPoint to 200 on every start, and points then picks that value up
	/// when this instance becomes current.
	/// </summary>
	public bool AdMoneyForTest;

	/// <summary>
	/// Volumes as percentages; OptionsManager stores whole numbers here.
	/// </summary>
	public float music = 100;

	public float sfx = 100;

	public bool level1 = true;

	/// <summary>
	/// The tier 1 flags of gunner, primary and bombardment start owned, and DeleteAll sets them
	/// back to true; every camo starts unowned.
	/// </summary>
	public bool gunner1 = true;

	public bool primary1 = true;

	public bool bombardment1 = true;
	void Awake() {


		// Runs before the singleton check, so it also applies to a DataStore that does not become
		// current. The level flags are left unchanged.
		if (DeleteAll) {
		
			PlayerPrefs.SetInt ("StarsPoint", 0);
			points = 0;
			music = 100;

			sfx = 100;
			gunner = 0;
			primary = 0;
			bombardment = 0;
			camo = 0;

			gunner1 = true;

			gunner2 = false;

			gunner3 = false;

			primary1 = true;

			primary2 = false;

			primary3 = false;

			primary4 = false;

			primary5 = false;

			bombardment1 = true;

			bombardment2 = false;

			bombardment3 = false;

			camo1 = false;

			camo2 = false;

			camo3 = false;

			camo4 = false;
			defficulty = 0;

			// The reset values reach the file here, and the Load further down reads them back, so
			// the reset survives.
			Save ();
		}

		// Only StarsPoint changes here; this Save writes the current fields, and points takes the
		// 200 in the branch below.
		if (AdMoneyForTest) {
			PlayerPrefs.SetInt ("StarsPoint", 200);
			Save ();
		}

		if (current == null) {


			current = this;


			// Fields that are not kept in PlayerPrefs come from disk; if the file is missing or
			// unreadable they keep their inspector values.
			Load ();
		

			// PlayerPrefs, not the file, decides the balance: if the file holds 300 and StarsPoint
			// is 200, points becomes 200. A missing key gives 0.
			points = PlayerPrefs.GetInt ("StarsPoint", 0);


			Debug.Log(PlayerPrefs.GetInt ("StarsPoint", 0));

			// Writes the merged state so the file agrees with StarsPoint; the second Load reads
			// back what was just written.
			Save ();

			Load ();


		} else if (current != this) {
		}

		// Creates the file when none exists yet; Load treats an empty file like a missing one.
		if (!File.Exists (Application.persistentDataPath + "/NHLibrary.dll")) {
			File.Create (Application.persistentDataPath + "/NHLibrary.dll");

		}

		// Runs on every instance, current or not, using that instance's own flags.
		SetWeaponsData ();


	}

	/// <summary>
	/// Each chain tests the highest tier first, so the best owned tier decides the value: with
	/// gunner2 and gunner3 both true, cannonROF is 0.1. When no flag in a chain is set, that key
	/// keeps its earlier PlayerPrefs value.
	/// </summary>
	public void SetWeaponsData(){
		
		if (gunner3) {
			PlayerPrefs.SetFloat ("cannonROF", 0.1f);
		} else if (gunner2) {
			PlayerPrefs.SetFloat ("cannonROF", 0.15f);



		} else if (gunner1) {
			PlayerPrefs.SetFloat ("cannonROF", 0.2f);


		}



		if (primary5) {
			PlayerPrefs.SetFloat ("NumberOfRocket", 25f);
		}

		else if (primary4) {
			PlayerPrefs.SetFloat ("NumberOfRocket", 20f);


		} else if (primary3) {
			PlayerPrefs.SetFloat ("NumberOfRocket", 15f);

		} else if (primary2) {
			PlayerPrefs.SetFloat ("NumberOfRocket", 10f);

		} else if (primary1) {
			PlayerPrefs.SetFloat ("NumberOfRocket", 5f);

		}
			

		if (bombardment3) {
			PlayerPrefs.SetFloat ("NumberOfFollowingRocket", 15f);
		
		} else if (bombardment2) {
			PlayerPrefs.SetFloat ("NumberOfFollowingRocket", 10f);
		

		} else if (bombardment1) {
			PlayerPrefs.SetFloat ("NumberOfFollowingRocket",5f );
		

		}
	}


	/// <summary>
	/// File.Create truncates any existing save. The header goes first, then the fields in
	/// PlayerInfo.Write's fixed order, which PlayerInfo.Read must mirror.
	/// </summary>
	public void Save(){

		FileStream file = File.Create (Application.persistentDataPath + "/NHLibrary.dll");
		BinaryWriter writer = new BinaryWriter (file);

		PlayerInfo data = new PlayerInfo ();

		data.points = points;

		data.music = music;
		data.sfx = sfx;

		data.gunner = gunner;

		data.primary = primary;
		data.bombardment = bombardment;
		data.camo = camo;


		data.level1 = level1;

		data.level2 = level2;

		data.level3 = level3;

		data.level4 = level4;

		data.level5 = level5;


		data.gunner1 = gunner1;

		data.gunner2 = gunner2;

		data.gunner3 = gunner3;

		data.primary1 = primary1;

		data.primary2 = primary2;

		data.primary3 = primary3;

		data.primary4 = primary4;

		data.primary5 = primary5;

		data.bombardment1 = bombardment1;

		data.bombardment2 = bombardment2;

		data.bombardment3 = bombardment3;

		data.camo1 = camo1;

		data.camo2 = camo2;

		data.camo3 = camo3;

		data.camo4 = camo4;

		data.defficulty = defficulty;
		writer.Write (SaveHeader);
		data.Write (writer);
		// Flush moves the writer's buffered bytes into the file before the file is closed.
		writer.Flush ();
		file.Close ();

	}

	/// <summary>
	/// If the file is missing, empty, cut short or has a different header, every field keeps its
	/// current value.
	/// </summary>
	public void Load(){

		if (File.Exists(Application.persistentDataPath + "/NHLibrary.dll")){
			FileStream file = File.Open (Application.persistentDataPath + "/NHLibrary.dll", FileMode.Open);
			BinaryReader reader = new BinaryReader (file);
			PlayerInfo data = null;
			// The length check comes first because ReadString on an empty stream would throw. &&
			// skips the read when the length is 0. A read that fails on a file cut short or in
			// another format leaves data null, as a foreign header does.
			try {
				if (file.Length > 0 && reader.ReadString () == SaveHeader) {
					data = PlayerInfo.Read (reader);
				}
			} catch (IOException) {
			} catch (FormatException) {
			} finally {
				file.Close ();
			}

			// A null record means nothing usable was read, so no field is partly overwritten.
			if (data == null) {
				return;
			}

			points = data.points;

			music = data.music;

			sfx = data.sfx;


			gunner = data.gunner;

			primary = data.primary;

			bombardment = data.bombardment;

			camo =data.camo;

			level1 =data.level1;

			level2 = data.level2;

			level3 = data.level3;

			level4 = data.level4;

			level5 = data.level5;



			gunner1 = data.gunner1;

			gunner2 = data.gunner2;

			gunner3 = data.gunner3;

			primary1 = data.primary1;

			primary2 = data.primary2;

			primary3 = data.primary3;

			primary4 = data.primary4;

			primary5 = data.primary5;

			bombardment1= data.bombardment1;

			bombardment2 = data.bombardment2;

			bombardment3 = data.bombardment3;

			camo1 = data.camo1;

			camo2 = data.camo2;

			camo3 = data.camo3;

			camo4 = data.camo4;

			defficulty = data.defficulty;

		}
	}
}

/// <summary>
/// Record of every saved field. Its field initializers matter only for a fresh instance, because
/// Read overwrites every field.
/// </summary>
[Serializable]
class PlayerInfo
{
	public float points;
	public float music;
	public  float sfx;
	public  int gunner;
	public  int primary;
	public  int bombardment;
	public  int camo;
	public bool level1 = true;

	public  bool level2;
	public bool level3;
	public  bool level4;
	public  bool level5;

	public  bool gunner1 = true;
	public  bool gunner2;
	public  bool gunner3;

	public  bool primary1 = true;
	public  bool primary2;
	public  bool primary3;
	public  bool primary4;
	public  bool primary5;

	public  bool bombardment1 = true;
	public  bool bombardment2;
	public  bool bombardment3;

	public  bool camo1;
	public  bool camo2;
	public  bool camo3;
	public  bool camo4;

	public  int defficulty;

	/// <summary>
	/// Layout: three 4-byte floats, four 4-byte ints, twenty 1-byte bools and a final 4-byte int.
	/// This order is the file format, and Read uses the same order.
	/// </summary>
	public void Write(BinaryWriter writer)
	{
		writer.Write (points);
		writer.Write (music);
		writer.Write (sfx);
		writer.Write (gunner);
		writer.Write (primary);
		writer.Write (bombardment);
		writer.Write (camo);
		writer.Write (level1);
		writer.Write (level2);
		writer.Write (level3);
		writer.Write (level4);
		writer.Write (level5);
		writer.Write (gunner1);
		writer.Write (gunner2);
		writer.Write (gunner3);
		writer.Write (primary1);
		writer.Write (primary2);
		writer.Write (primary3);
		writer.Write (primary4);
		writer.Write (primary5);
		writer.Write (bombardment1);
		writer.Write (bombardment2);
		writer.Write (bombardment3);
		writer.Write (camo1);
		writer.Write (camo2);
		writer.Write (camo3);
		writer.Write (camo4);
		writer.Write (defficulty);
	}

	/// <summary>
	/// A file that ends before all 52 bytes makes BinaryReader throw EndOfStreamException instead
	/// of returning partial data; Load catches it.
	/// </summary>
	public static PlayerInfo Read(BinaryReader reader)
	{
		PlayerInfo data = new PlayerInfo ();
		data.points = reader.ReadSingle ();
		data.music = reader.ReadSingle ();
		data.sfx = reader.ReadSingle ();
		data.gunner = reader.ReadInt32 ();
		data.primary = reader.ReadInt32 ();
		data.bombardment = reader.ReadInt32 ();
		data.camo = reader.ReadInt32 ();
		data.level1 = reader.ReadBoolean ();
		data.level2 = reader.ReadBoolean ();
		data.level3 = reader.ReadBoolean ();
		data.level4 = reader.ReadBoolean ();
		data.level5 = reader.ReadBoolean ();
		data.gunner1 = reader.ReadBoolean ();
		data.gunner2 = reader.ReadBoolean ();
		data.gunner3 = reader.ReadBoolean ();
		data.primary1 = reader.ReadBoolean ();
		data.primary2 = reader.ReadBoolean ();
		data.primary3 = reader.ReadBoolean ();
		data.primary4 = reader.ReadBoolean ();
		data.primary5 = reader.ReadBoolean ();
		data.bombardment1 = reader.ReadBoolean ();
		data.bombardment2 = reader.ReadBoolean ();
		data.bombardment3 = reader.ReadBoolean ();
		data.camo1 = reader.ReadBoolean ();
		data.camo2 = reader.ReadBoolean ();
		data.camo3 = reader.ReadBoolean ();
		data.camo4 = reader.ReadBoolean ();
		data.defficulty = reader.ReadInt32 ();
		return data;
	}
}
