/*
 * Tests the DataStore component's save and load, its first-instance rule and the weapon values it
 * writes to PlayerPrefs. Most tests make stores through Awaken and check the binary save file or
 * the prefs afterwards.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class DataStoreTests : GameTest
{
    /// <summary>
    /// Holds the binary save that Save writes and Load reads; the first test checks that it opens
    /// with the string "PlayerInfo1" followed by the points as a float.
    /// </summary>
    static string SaveFile { get { return Application.persistentDataPath + "/NHLibrary.dll"; } }

    /// <summary>
    /// The flags are set inside the same Build callback that adds the component, so they are
    /// already in place before Build returns; the DeleteAll and AdMoneyForTest test relies on this.
    /// </summary>
    static DataStore Awaken(bool deleteAll = false, bool adMoneyForTest = false)
    {
        DataStore store = null;
        EngineHost.Build(() =>
        {
            store = new GameObject("DataStore").AddComponent<DataStore>();
            store.DeleteAll = deleteAll;
            store.AdMoneyForTest = adMoneyForTest;
        });
        return store;
    }

    [Fact]
    public void MainMenuLoadsTheSaveTakesStarsAndWritesWeaponKeys()
    {
        PlayerPrefs.SetInt("StarsPoint", 120);
        Play("MainMenu");

        DataStore store = DataStore.current;
        Assert.Same(Get<DataStore>("DataStore"), store);
        Assert.Equal(120f, store.points);
        using (var reader = new BinaryReader(File.OpenRead(SaveFile)))
        {
            Assert.Equal("PlayerInfo1", reader.ReadString());
            Assert.Equal(120f, reader.ReadSingle());
        }
        Assert.Equal(0.2f, PlayerPrefs.GetFloat("cannonROF"));
        Assert.Equal(5f, PlayerPrefs.GetFloat("NumberOfRocket"));
        Assert.Equal(5f, PlayerPrefs.GetFloat("NumberOfFollowingRocket"));
    }

    [Fact]
    public void SavedProgressComesBackAndTheHighestTierSetsTheWeapons()
    {
        DataStore first = Awaken();
        first.gunner2 = first.gunner3 = true;
        first.primary4 = true;
        first.bombardment2 = true;
        first.camo3 = true;
        first.defficulty = 2;
        first.music = 40;
        first.Save();
        // Clearing current lets the next Awaken become current and load again, because the last
        // test shows that a later instance does not replace an existing current one.
        DataStore.current = null;

        DataStore second = Awaken();

        Assert.True(second.gunner3 && second.primary4 && second.bombardment2 && second.camo3);
        Assert.Equal(2, second.defficulty);
        Assert.Equal(40f, second.music);
        // With nothing bought, the first test expects 0.2, 5 and 5; here these tiers give a cannon
        // interval of 0.1, 20 rockets and 10 following rockets.
        Assert.Equal(0.1f, PlayerPrefs.GetFloat("cannonROF"));
        Assert.Equal(20f, PlayerPrefs.GetFloat("NumberOfRocket"));
        Assert.Equal(10f, PlayerPrefs.GetFloat("NumberOfFollowingRocket"));
    }

    [Theory]
    [InlineData("missing")]
    [InlineData("empty")]
    [InlineData("foreign")]
    [InlineData("truncated")]
    public void AnUnreadableFileLeavesTheFieldsAsTheyAre(string kind)
    {
        DataStore store = Awaken();
        store.gunner2 = true;
        store.music = 33;
        File.Delete(SaveFile);
        // The missing case leaves no file, empty has zero bytes, foreign carries a different
        // header string, and truncated has the right header with fewer bytes after it; Load must
        // leave the fields unchanged in every case.
        if (kind == "empty") File.WriteAllBytes(SaveFile, new byte[0]);
        if (kind == "foreign")
            using (var writer = new BinaryWriter(File.Create(SaveFile))) { writer.Write("PlayerInfo0"); writer.Write(new byte[52]); }
        if (kind == "truncated")
            using (var writer = new BinaryWriter(File.Create(SaveFile))) { writer.Write("PlayerInfo1"); writer.Write(new byte[20]); }

        store.Load();

        Assert.True(store.gunner2);
        Assert.Equal(33f, store.music);
    }

    [Fact]
    public void DeleteAllAndAdMoneyForTestResetAndFundTheProgress()
    {
        DataStore first = Awaken();
        first.gunner3 = true;
        first.Save();
        PlayerPrefs.SetInt("StarsPoint", 999);
        DataStore.current = null;

        DataStore reset = Awaken(deleteAll: true);
        Assert.False(reset.gunner3);
        // The StarsPoint of 999 set before this store is not picked up after DeleteAll, so the
        // points stay 0.
        Assert.Equal(0f, reset.points);
        DataStore.current = null;

        Assert.Equal(200f, Awaken(adMoneyForTest: true).points);
    }

    [Fact]
    public void OnlyTheFirstInstanceBecomesCurrentButEachSetsWeapons()
    {
        DataStore first = Awaken();
        DataStore later = null;
        EngineHost.Build(() =>
        {
            later = new GameObject("Later").AddComponent<DataStore>();
            later.primary5 = true;
        });

        Assert.Same(first, DataStore.current);
        // The later instance keeps 0 points yet still writes its weapon prefs: primary5 gives 25
        // rockets.
        Assert.Equal(0f, later.points);
        Assert.Equal(25f, PlayerPrefs.GetFloat("NumberOfRocket"));
    }
}
