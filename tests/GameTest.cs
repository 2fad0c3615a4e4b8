using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a clean engine with the example's scenes registered, as the game does.
/// </summary>
public abstract class GameTest : System.IDisposable
{
    protected GameTest()
    {
        EngineHost.Reset();
        Scenes.Register();
        DataStore.current = null;
    }

    /// <summary>
    /// No script threw in an engine message: Unity would only have logged it.
    /// </summary>
    public void Dispose()
    {
        Assert.Equal(0, EngineHost.Errors);
    }

    /// <summary>
    /// Loads a scene as the player does at launch and runs its first frame.
    /// </summary>
    protected static void Play(string scene)
    {
        EngineHost.Start(scene);
        EngineHost.Frame();
    }

    /// <summary>
    /// The active objects with that name, such as the copies that pools and Instantiate make.
    /// </summary>
    protected static GameObject[] Active(string name)
    {
        return Object.FindObjectsOfType(typeof(Transform)).Cast<Transform>()
            .Select(t => t.gameObject).Where(g => g.name == name).ToArray();
    }

    protected static GameObject Obj(string name)
    {
        return EngineHost.Find(name);
    }

    protected static T Get<T>(string name)
    {
        return Obj(name).GetComponent<T>();
    }

    /// <summary>
    /// A button or slider event sent to the named object, then one frame.
    /// </summary>
    protected static void Tap(string name, string method, object argument = null)
    {
        Obj(name).SendMessage(method, argument);
        EngineHost.Frame();
    }

    /// <summary>
    /// other's collider enters trigger's trigger, as physics reports it.
    /// </summary>
    protected static void Touch(string trigger, string other)
    {
        Obj(trigger).SendMessage("OnTriggerEnter", Obj(other).GetComponent<Collider>());
    }
}
