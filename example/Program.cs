/*
 * Runs a scripted play session against the game's scripts and prints what they show at each point.
 * It registers the scenes and assets, makes the shared data object with 10 stored coins, opens the
 * menu, picks Racer and starts the level. It waits for the loading bar, then drives up the z axis
 * past the pickups and obstacles that Scenes.BuildGame places. Along the way it fires a missile
 * and burns nitro, waits for the result screen, then resets, restarts and returns to the menu. All
 * time passes through Frames, so the printed clock is always frames × Step.
 */
using System;
using GooglePlayGames;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// The start: plays Unity's part around the game's scripts. It builds the scenes, runs frames,
/// delivers the physics messages, and presses buttons and keys as a player would, printing what
/// the game's own objects show.
/// </summary>
public static class Program {
    const float Step = 0.05f;
    static readonly Contacts contacts = new Contacts();
    static int frames;

    /// <summary>
    /// Advances the game count frames of Step seconds each, with Contacts.Step passed as the
    /// per-frame callback, and counts them for Show's clock.
    /// </summary>
    static void Frames(int count) {
        for (int i = 0; i < count; ++i) {
            Host.Frame(Step, contacts.Step);
            frames++;
        }
    }

    /// <summary>
    /// Checks done before each frame and stops as soon as it holds. If it never holds, it returns
    /// after most frames without any signal: 2000 frames × 0.05 s is 100 s of game time.
    /// </summary>
    static void Until(Func<bool> done, int most = 2000) {
        for (int i = 0; i < most && !done(); ++i) {
            Frames(1);
        }
    }

    static T Find<T>() where T : Object {
        return Object.FindObjectOfType<T>();
    }

    static void Show(string what) {
        Car car = Car.PlayerCar;
        // The clock is derived from the frame count, for example 400 frames × 0.05 = 20.00 s.
        Console.WriteLine("[{0,5:F2}s] {1}", frames * Step, what);
        if (car != null) {
            Console.WriteLine("         car {0} at {1}, speed {2:F1}, nitro {3:P0}, time left {4}, coins {5}, missiles {6}",
                car.name, car.transform.position, car.CurrentVelocity, car.Nitro.CurrentAmountNormalized,
                Find<HUD>().timeLeftLbl.text, Find<HUD>().coinsCountLbl.text, Find<WeaponButton>().weaponCount.text);
        }
    }

    static void Drive(float toZ) {
        // The car starts at the CarPreloader's z of 0, so for example Drive(20) runs until it has
        // gone 20 along the road. This needs Car.PlayerCar to be set.
        Until(() => Car.PlayerCar.transform.position.z >= toZ);
    }

    public static void Main() {
        Scenes.Register();
        data_exchange data = Scenes.DataExchange();
        data.CoinsCollected = 10;
        Application.LoadLevel(Scenes.Menu);
        Frames(1);
        Show("Main menu: coins " + Find<coinsDisplay>().coinsLabel.text + ", music volume " + Find<musicVolume>().GetComponent<AudioSource>().volume
            + ", signed in " + data.Logged + ", active character " + data.CharacterActive.Name
            + ", Lady toggle " + GameObject.Find("Lady").GetComponent<UIToggle>().value);

        Find<setCharactersButtons>().setRacer();
        GUI.Press("Start");
        Frames(1);
        // Shows the picked character and the loaded scene name after one frame.
        Show("Picked " + data.CharacterActive.Name + " and pressed Start: scene " + Application.loadedLevelName);

        UIProgressBar loading = Find<LoadingMapProgress>().ProgressBar;
        Until(() => loading.value >= 1);
        Show("Loading bar at " + loading.value);

        Input.SetAxis("Vertical", 1);
        Drive(20);
        Input.SetAxis("Horizontal", 0.5f);
        Frames(4);
        Show("Steering right: steer " + Car.PlayerCar.Steer);
        Input.SetAxis("Horizontal", -0.5f);
        Frames(4);
        Input.SetAxis("Horizontal", 0);
        // Passes the coin spawners at z 30 and 35 and the missile spawners at 50 and 55.
        Drive(60);
        Show("Past the coins and missiles");

        GameObject.Find("WeaponButton").SendMessage("OnClick");
        // Unity names an instantiated copy after its prefab with "(Clone)" added.
        GameObject missile = GameObject.Find("MissileProjectile(Clone)");
        Show("Fired a missile: at " + missile.transform.position + ", speed " + missile.GetComponent<Rigidbody>().velocity.magnitude);

        Drive(75);
        Show("Picked up nitro: Boost button pulsing " + Find<Boost>().tweenScale.enabled);
        Find<Boost>().clickBoostButton();
        Frames(10);
        Show("Burning nitro");
        // Crosses the TurboPad at z 90. Its "turbo" tag is not one Contacts counts as solid, so it
        // gets only trigger messages.
        Drive(95);
        Show("Over the turbo pad");
        // The wall sits at x 5 and z 120. Contacts gives it collision messages only, with a
        // sideways normal.
        Drive(125);
        Show("Scraped the wall: camera shake " + Find<CarCamera>().Shake.ToString("F2") + ", steering x" + Car.PlayerCar.StearMult.ToString("F2"));
        Drive(155);
        Show("Hit the barrel: its animation plays " + GameObject.Find("Barrel").GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("hit"));

        ResultScreen result = Find<ResultScreen>();
        // BuildGame starts the result screen at alpha 0, so this waits until it is fully shown.
        Until(() => result.UI.alpha == 1);
        // The cast throws if the active social platform is not a PlayGamesPlatform.
        PlayGamesPlatform games = (PlayGamesPlatform)Social.Active;
        Show(string.Format("Time is up. Result: time {0}, coins {1}, bonus {2}, score {3}; stored coins {4}; leaderboard {5}; ads asked for {6}",
            result.TimePlayedLabel.text, result.CoinsCollectedLabel.text, result.BonusLabel.text, result.ScoresLabel.text,
            data.CoinsCollected, string.Join(", ", games.Scores["YOUR_LEADERBOARD_ID"]), Find<GoogleMobileAdsDemoScript>().AdsAskedFor));

        Find<HUD>().resetCarPosition();
        Show("Car reset");
        GameObject.Find("Restart").SendMessage("OnClick");
        Frames(2);
        // Finds the ResultScreen again instead of reusing result, so the alpha printed belongs to
        // whatever instance the restarted scene now holds.
        Show("Restarted: scene " + Application.loadedLevelName + ", result shown " + Find<ResultScreen>().UI.alpha);

        Find<HUD>().goToMainMenu();
        Frames(1);
        Show("Back in the main menu: coins " + Find<coinsDisplay>().coinsLabel.text + ", Racer toggle " + GameObject.Find("Racer").GetComponent<UIToggle>().value);
    }
}
