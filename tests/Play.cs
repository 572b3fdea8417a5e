using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from a fresh engine with the example's scenes registered.</summary>
public abstract class Play : IDisposable
{
    protected Play() { Host.Reset(); Scenes.Register(); }
    public void Dispose() => Host.Reset();

    protected static void Load(string scene)
    {
        SceneManager.LoadScene(scene);
        Host.Frame();
        Host.Frame();
    }

    protected static SharedContent Menu() { Load("MainMenu"); return Host.Find<SharedContent>(); }

    protected static GameManager Race(int level = 0)
    {
        SessionManager.currentLevel = level;
        Load("GamePlay");
        return GameManager.instance;
    }

    /// <summary>Presses start and waits out the four-second countdown.</summary>
    protected static GameManager Started(int level = 0)
    {
        GameManager game = Race(level);
        game.startRace();
        Host.Run(4f);
        return game;
    }

    protected static RCC_CarControllerV3 Car => GameManager.instance.driveVehicals[0].driver;
    protected static AudioSource Music => GTSoundManager.instance_._audioSource;
    protected static AudioSource Fx => GTSoundManager.instance_.GetComponent<AudioSource>();

    /// <summary>Puts the object at each point on the left side of the circuit in turn, a frame each.</summary>
    protected static void Drive(Component mover, params float[] zs)
    {
        foreach (float z in zs)
        {
            mover.transform.position = new Vector3(0f, 0.5f, z);
            Host.Frame();
        }
    }

    protected static void Lap(Component mover) => Drive(mover, 0f, 5f);
}
