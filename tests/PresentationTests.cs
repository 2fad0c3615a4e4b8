/*
 * Checks the scene-wide presentation scripts in Level_1 and the menus. These cover the music
 * player that survives scene loads and picks each scene's track, night lighting and its night
 * vision toggle, camera-facing and rotating effects, and particle effects that remove themselves
 * when they end.
 */
using System.Linq;
using UnityEngine;
using UnityStandardAssets.ImageEffects;
using Xunit;

public class PresentationTests : GameTest
{
    static AudioSource Music { get { return Get<AudioSource>("AudioSources"); } }

    /// <summary>
    /// Calls LoadLevel and then steps two frames, so the new scene has loaded and its start-up code
    /// has run before the asserts.
    /// </summary>
    static void Load(string scene)
    {
        Application.LoadLevel(scene);
        EngineHost.Frame();
        EngineHost.Frame();
    }

    [Fact]
    public void OneMusicPlayerCarriesTheTrackForEachScene()
    {
        // The player started in MainMenu at the MusicV volume is the same instance in every later
        // scene. Store keeps the intro clip and each level sets its own track, with Level_6
        // reusing lv1. Back in the menu only one AudioSources exists, and it plays intro_no_loop.
        PlayerPrefs.SetFloat("MusicV", 0.6f);
        Play("MainMenu");
        AudioSource player = Music;
        AudioClip intro = player.clip;
        Assert.Equal(0.6f, player.volume);

        Load("Store");
        Assert.Same(player, Music);
        Assert.Same(intro, player.clip);
        foreach (var level in new[] { ("Level_1", "lv1"), ("Level_2", "lv2"), ("Level_3", "lv3"), ("Level_4", "lv4"), ("Level_5", "Lv51"), ("Level_6", "lv1") })
        {
            Load(level.Item1);
            Assert.Equal(level.Item2, player.clip.name);
        }
        Load("MainMenu");
        Assert.Same(player, ((Component)Assert.Single(Object.FindObjectsOfType(typeof(AudioSources)))).GetComponent<AudioSource>());
        Assert.Equal("intro_no_loop", player.clip.name);
        Assert.True(player.isPlaying);
    }

    [Fact]
    public void LevelFiveSwitchesToItsSecondTrackAfterItsIntro()
    {
        Play("MainMenu");
        Load("Level_5");
        // Level 5 swaps Lv51 for Lv52 between 37.3 and 37.5 s.
        EngineHost.Run(37.3f);
        Assert.Equal("Lv51", Music.clip.name);
        EngineHost.Run(0.2f);
        Assert.Equal("Lv52", Music.clip.name);
    }

    [Fact]
    public void NightModeLightsTheSceneAndTheToggleSwitchesTheEffects()
    {
        // Night mode gives ambient light and fog the same colour, sets skybox exposure to 0.3,
        // turns the sun off and turns the chopper light and night vision button on. Each
        // DisapleNightV call flips Grayscale and PostprocessStarter on both cameras, flips the
        // chopper light the other way and sets IsDayOrNightV to match.
        PlayerPrefs.SetInt("IsDayOrNight", 1);
        Play("Level_1");
        Assert.Equal(new Color(0.21f, 0.3f, 0.566f), RenderSettings.ambientLight);
        Assert.Equal(new Color(0.21f, 0.3f, 0.566f), RenderSettings.fogColor);
        Assert.Equal(0.3f, RenderSettings.skybox.GetFloat("_Exposure"));
        Assert.Equal(0f, Get<Light>("Sun").intensity);
        Assert.True(Obj("ChopperLight").activeSelf && Obj("NightVisionButton").activeSelf);

        Tap("Sky", "DisapleNightV");
        foreach (string cam in new[] { "Cam1", "Cam2" })
            Assert.True(Get<Grayscale>(cam).enabled && Get<PostprocessStarter>(cam).enabled);
        Assert.False(Obj("ChopperLight").activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("IsDayOrNightV"));

        Tap("Sky", "DisapleNightV");
        foreach (string cam in new[] { "Cam1", "Cam2" })
            Assert.False(Get<Grayscale>(cam).enabled || Get<PostprocessStarter>(cam).enabled);
        Assert.True(Obj("ChopperLight").activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("IsDayOrNightV"));
    }

    [Fact]
    public void DaytimeLeavesTheLightingAsItIs()
    {
        Play("Level_1");
        Assert.Equal(1f, Get<Light>("Sun").intensity);
        Assert.False(Obj("ChopperLight").activeSelf || Obj("NightVisionButton").activeSelf);
    }

    [Fact]
    public void EffectsFaceTheCameraTurnAndFlicker()
    {
        // Over 50 frames the billboard copies the camera's rotation and LookAt turns toward the
        // camera. The radar turns 90 degrees and ForcedRotation(2) adds 180 more. The flicker
        // light changes state 16 times, and the mesh billboard's first vertex is its local -X
        // corner turned by the camera.
        Play("Level_1");
        Transform cam = Obj("Cam1").transform;
        cam.localRotation = Quaternion.Euler(10, 30, 0);
        Obj("LookAt").transform.position = new Vector3(5, 0, 0);
        Transform radar = Obj("Radar").transform;
        Quaternion heading = radar.rotation;
        bool lit = Get<Light>("FlickerLight").enabled;
        int flips = 0;
        for (int i = 0; i < 50; i++)
        {
            EngineHost.Frame();
            if (Get<Light>("FlickerLight").enabled != lit) flips++;
            lit = Get<Light>("FlickerLight").enabled;
        }

        Assert.Equal(cam.rotation, Obj("Billboard").transform.rotation);
        Assert.Equal(Quaternion.LookRotation(cam.position - new Vector3(5, 0, 0)), Obj("LookAt").transform.rotation);
        Assert.Equal(heading * Quaternion.Euler(0, 90, 0), radar.rotation);
        Obj("Radar").GetComponent<ParticleFX01.Rotating>().ForcedRotation(2);
        Assert.Equal(heading * Quaternion.Euler(0, 270, 0), radar.rotation);
        Assert.Equal(16, flips);
        Vector3 corner = Get<ParticleSystemRenderer>("MeshBillboard").mesh.vertices[0];
        Assert.Equal(cam.rotation * new Vector3(-1, 0, 0), corner);
    }

    [Fact]
    public void ParticleEffectsCleanUpWhenTheyEnd()
    {
        Play("Level_1");
        // A hit spawns sparks that end by deactivating and are still present after 1.6 s. A copy
        // of the chopper's end explosion is destroyed between 1.6 and 2.6 s, which Unity's == null
        // reports for destroyed objects.
        Tap("Soldier", "Damage", 1f);
        GameObject sparks = Object.FindObjectsOfType(typeof(CFX_AutoDestructShuriken)).Cast<Component>().Single().gameObject;
        Object explosion = Object.Instantiate(Get<ChopperHealth>("Chopper").endEx);

        EngineHost.Run(1.6f);
        Assert.False(sparks.activeSelf);
        Assert.True(sparks != null);
        Assert.True(explosion != null);
        EngineHost.Run(1f);
        Assert.True(explosion == null);
    }
}
