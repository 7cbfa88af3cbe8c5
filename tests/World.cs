using System;
using System.Globalization;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

// The engine stand-in is one world, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from an empty scene, with the example's assets and scene builders and a new
/// data_exchange object, as the game starts.
/// </summary>
public abstract class World : IDisposable {
    protected const float Step = 0.05f;
    protected readonly data_exchange data;
    readonly Contacts contacts = new Contacts();

    protected World() {
        // The labels use the device's number format; the tests read them with a point.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Host.Reset();
        Social.Active = null;
        Application.platform = RuntimePlatform.LinuxPlayer;
        Input.SetAxis("Vertical", 0);
        Input.SetAxis("Horizontal", 0);
        CollectableMissileCounter.Instance.ResetMissile();
        Scenes.Register();
        data = Scenes.DataExchange();
    }

    public void Dispose() {
        Host.Reset();
    }

    protected void Frames(int count) {
        for (int i = 0; i < count; ++i) {
            Host.Frame(Step, contacts.Step);
        }
    }

    /// <summary>The game scene with this character's car, loaded and ready to drive.</summary>
    protected Car Play(string character = "Racer") {
        Frames(1);
        foreach (character_equipment c in data.characters_list) {
            if (c.Name == character) {
                data.CharacterActive = c;
            }
        }
        Application.LoadLevel(Scenes.Game);
        Frames(3);
        return Car.PlayerCar;
    }

    protected static T Find<T>() where T : Object {
        return Object.FindObjectOfType<T>();
    }

    /// <summary>The physics message the car gets on reaching the named object, now.</summary>
    protected static void Reach(string name, string when = "Enter") {
        Contacts.Deliver(Car.PlayerCar, GameObject.Find(name).GetComponent<Collider>(), when);
    }
}
