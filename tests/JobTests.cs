/*
 * Runs the game's player-facing jobs end to end. Each test loads scenes through World's helpers,
 * sets input axes or keys, advances fixed frames of 0.05 s, and checks the state of the game's
 * components. Frames(n) runs n steps, so 20 frames is one second of game time. Reach sends a
 * collision or trigger message to the player's car at once, with no frame in between. Asserts made
 * right after it therefore see only what the handler did directly, and a following Frames(1) lets
 * per-frame reactions catch up.
 */
using System.Linq;
using GooglePlayGames;
using UnityEngine;
using Xunit;

/// <summary>One test a job of the game, through the scenes as the example builds them.</summary>
public class JobTests : World {
    [Fact]
    public void Drive_keys_speed_up_and_turn_the_players_car() {
        // Full throttle for 20 frames (one second) must pass a speed of 10 and carry the car more
        // than 5 units along positive z.
        Car car = Play();
        Input.SetAxis("Vertical", 1);
        Frames(20);
        Assert.True(car.CurrentVelocity > 10 && car.transform.position.z > 5);
        // A Horizontal axis of 1 must give Steer exactly 1, and within half a second both the
        // heading and the velocity must swing toward positive x.
        Input.SetAxis("Horizontal", 1);
        Frames(10);
        Assert.Equal(1, car.Steer);
        Assert.True(car.transform.forward.x > 0.3f && car.rigidbody.velocity.x > 0);
    }

    [Fact]
    public void Nitro_fills_from_pickups_shows_on_the_button_burns_on_click_and_pads_push() {
        Car car = Play();
        Boost boost = Find<Boost>();
        // One pickup must fill exactly half the nitro tank, and one frame later the button's scale
        // tween, bar value and bar alpha must show it.
        Reach("Turbo(Clone)");
        Frames(1);
        Assert.Equal(0.5f, car.Nitro.CurrentAmountNormalized);
        Assert.True(boost.tweenScale.enabled && boost.progBar.value > 0 && boost.progBar.alpha == 1);
        boost.clickBoostButton();
        Input.SetAxis("Vertical", 1);
        // After the click, 45 frames (2.25 s) must still find nitro burning above top speed, and
        // 20 more must find the tank empty and the button's tween and bar hidden.
        Frames(45);
        Assert.True(car.Nitro.IsActive && car.CurrentVelocity > car.topSpeed);
        Frames(20);
        Assert.False(car.Nitro.IsActive);
        Assert.Equal(0, car.Nitro.CurrentAmountNormalized);
        Assert.False(boost.tweenScale.enabled);
        Assert.Equal(0, boost.progBar.alpha);
        float speed = car.CurrentVelocity;
        Reach("TurboPad");
        Frames(1);
        // A turbo pad must add more than half its push, within one frame, on top of the speed left
        // after the burn.
        Assert.True(car.CurrentVelocity > speed + car.Nitro.turboPush / 2);
    }

    [Fact]
    public void Crashes_a_wall_hit_shakes_sounds_and_cuts_steering_until_it_recovers() {
        Car car = Play();
        Input.SetAxis("Vertical", 1);
        Frames(40);
        // The shake, the second audio source and the spawned effect are checked before any frame
        // runs, so the collision handler itself must produce them.
        Reach("Wall");
        Assert.True(Find<CarCamera>().Shake > 0);
        Assert.True(car.GetComponentsInChildren<AudioSource>()[1].isPlaying);
        Assert.NotNull(GameObject.Find("CollisionFx(Clone)"));
        Frames(1);
        // Steering is cut one frame after the hit, and 40 frames (2 s) later it must be fully
        // back, with the shake settled to 0.
        Assert.True(car.StearMult < 1);
        Frames(40);
        Assert.Equal(1, car.StearMult);
        Assert.Equal(0, Find<CarCamera>().Shake);
    }

    [Fact]
    public void Crashes_a_dynamic_object_keeps_the_share_of_speed_its_power_and_the_resistance_leave() {
        Car car = Play();
        Input.SetAxis("Vertical", 1);
        Frames(40);
        float speed = car.CurrentVelocity;
        Reach("Barrel");
        // The kept speed is speed * Lerp(0.4, 1, resistance), compared to 3 decimals: at
        // resistance 0.5 a car at 20 keeps 20 * 0.7 = 14.
        Assert.Equal(speed * Mathf.Lerp(1 - 0.6f, 1, car.GetResistance), car.CurrentVelocity, 3);
        Assert.True(GameObject.Find("Barrel").GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("hit"));

        // A car with no animations controller takes the same hit.
        Object.Destroy(((GameObject)Resources.Load("Lady")).GetComponent<animationsController>());
        car = Play("Lady");
        speed = car.CurrentVelocity;
        Reach("Barrel");
        Assert.Equal(speed * Mathf.Lerp(1 - 0.6f, 1, car.GetResistance), car.CurrentVelocity, 3);
    }

    [Fact]
    public void Checkpoints_the_start_line_adds_time_less_the_levels_delta_and_the_countdown_runs() {
        Play();
        // TimeLeft plus TotalUsedTime equals all time added, however much has run down. Here it is
        // 20 less the delta at index 1 for the default Racer.
        Assert.Equal(20 - data.GetLeveldeltaTime(1), TimeManager.Instance.TimeLeft + TimeManager.Instance.TotalUsedTime, 3);
        float left = TimeManager.Instance.TimeLeft;
        Frames(20);
        // 20 frames must take exactly one second off, and the label shows the seconds rounded up:
        // 14.3 left reads "15".
        Assert.Equal(left - 1, TimeManager.Instance.TimeLeft, 3);
        Assert.Equal(Mathf.CeilToInt(left - 1).ToString(), Find<HUD>().timeLeftLbl.text);
    }

    [Fact]
    public void Run_end_shows_the_result_stores_coins_posts_the_score_and_asks_for_an_ad() {
        Play();
        Reach("Coin(Clone)");
        // 340 frames (17 s) with no further checkpoint must be enough for the run to end and the
        // result screen to show.
        Frames(340);
        ResultScreen result = Find<ResultScreen>();
        Assert.Equal(1, result.UI.alpha);
        Assert.Equal("1", result.CoinsCollectedLabel.text);
        Assert.Equal(1, data.CoinsCollected);
        // Single requires that exactly one score was posted to the board, and the label must show
        // that same score.
        long score = ((PlayGamesPlatform)Social.Active).Scores["YOUR_LEADERBOARD_ID"].Single();
        Assert.Equal(score.ToString(), result.ScoresLabel.text);
        Assert.Equal(1, Find<GoogleMobileAdsDemoScript>().AdsAskedFor);
        Reach("Checkpoint");
        // Reaching a checkpoint after the end must hide the result screen again.
        Assert.Equal(0, result.UI.alpha);
    }

    [Fact]
    public void Pickups_spawn_bob_and_spin_and_only_the_players_car_collects_each_once() {
        Play();
        GameObject coin = GameObject.Find("Coin(Clone)");
        Vector3 position = coin.transform.position;
        Quaternion rotation = coin.transform.rotation;
        Frames(5);
        // Both the height and the rotation must change within 5 frames, with no contact at all.
        Assert.NotEqual(position.y, coin.transform.position.y);
        Assert.NotEqual(rotation.y, coin.transform.rotation.y);
        // A trigger from a collider on an object other than the player's car must leave the coin
        // in place.
        coin.SendMessage("OnTriggerEnter", new GameObject("Other").AddComponent<Collider>());
        Assert.True(coin.activeSelf);
        Reach("Coin(Clone)");
        Assert.False(coin.activeSelf);
        Assert.True(coin.transform.Find("Burst").GetComponent<ParticleSystem>().isPlaying);
        Assert.False(coin.transform.Find("Glow").GetComponent<ParticleSystem>().isPlaying);
        // A second trigger from the player's own collider after collection must not count again,
        // so the counter and the HUD stay at 1.
        coin.SendMessage("OnTriggerEnter", Car.PlayerCar.GetComponentsInChildren<Collider>()[0]);
        Frames(1);
        Assert.Equal(1, CollectableCoinCounter.Instance.CoinCollected);
        Assert.Equal("1", Find<HUD>().coinsCountLbl.text);
    }

    [Fact]
    public void Missiles_enable_the_weapon_button_and_a_click_fires_one_ahead_of_the_car() {
        Car car = Play();
        WeaponButton button = Find<WeaponButton>();
        Frames(1);
        // Before any missile is picked up, the weapon button is disabled and its tween is off.
        Assert.False(button.weaponVisualButton.isEnabled || button.weaponButtonTweenScale.enabled);
        Reach("Missile(Clone)");
        Frames(1);
        Assert.True(button.weaponVisualButton.isEnabled && button.weaponCountButton.isEnabled && button.weaponButtonTweenScale.enabled);
        Assert.Equal("1", button.weaponCount.text);
        // Two clicks with one missile must leave the count at 0, not below, and a projectile must
        // exist at once, ahead of the car.
        button.gameObject.SendMessage("OnClick");
        button.gameObject.SendMessage("OnClick");
        Assert.Equal(0, CollectableMissileCounter.Instance.MissileCollected);
        Transform missile = GameObject.Find("MissileProjectile(Clone)").transform;
        Assert.True(missile.position.z > car.transform.position.z);
        // One frame later the projectile must be more than 3 units ahead, so it outruns the car,
        // and the empty button is disabled again.
        Frames(1);
        Assert.True(missile.position.z > car.transform.position.z + 3);
        Assert.False(button.weaponVisualButton.isEnabled);
    }

    [Fact]
    public void Level_loads_pieces_at_joints_and_keeps_a_road_ahead_across_areas() {
        Car car = Play();
        Assert.Equal(1, Find<LoadingMapProgress>().ProgressBar.value);
        LevelPieceInstance[] pieces = Object.FindObjectsOfType<LevelPieceInstance>();
        // Exactly two pieces are placed, and the second starts where the first's End joint is.
        Assert.Equal(2, pieces.Length);
        Assert.Equal(pieces[0].transform.Find("End").position, pieces[1].transform.position);
        Input.SetAxis("Vertical", 1);
        // Drive for up to 400 frames (20 s), stopping as soon as the skybox leaves area A's
        // material.
        for (int i = 0; i < 400 && Camera.main.GetComponent<Skybox>().material.name == "AreaASky"; ++i) {
            Frames(1);
        }
        pieces = Object.FindObjectsOfType<LevelPieceInstance>();
        // By then at most three pieces are live and one is still ahead of the car, while the
        // pool's object holds more children than there are live pieces.
        Assert.True(pieces.Length <= 3);
        Assert.Contains(pieces, p => p.transform.position.z > car.transform.position.z);
        Assert.True(Find<LevelPiecePool>().transform.childCount > pieces.Length);
        Assert.Equal("AreaBSky", Camera.main.GetComponent<Skybox>().material.name);
        Assert.Equal("AreaB-0", LightmapSettings.lightmaps[0].lightmapFar.name);
    }

    [Fact]
    public void Scenes_start_loads_the_level_restart_reloads_and_the_hud_resets_the_car_and_goes_to_the_menu() {
        Application.LoadLevel(Scenes.Menu);
        Frames(1);
        GUI.Press("Start");
        Frames(3);
        Assert.Equal(Scenes.Game, Application.loadedLevelName);
        Car car = Car.PlayerCar;
        Input.SetAxis("Vertical", 1);
        Frames(10);
        Find<HUD>().resetCarPosition();
        // The HUD reset must put the car at the origin with zero speed at once, with no frame run.
        Assert.Equal(Vector3.zero, car.transform.position);
        Assert.Equal(0, car.CurrentVelocity);
        TimeManager time = TimeManager.Instance;
        GameObject.Find("Restart").SendMessage("OnClick");
        Frames(2);
        // Two frames after Restart, the old TimeManager and the old car must compare equal to
        // null, and a new TimeManager must exist.
        Assert.True(time == null && TimeManager.Instance != null && car == null);
        Find<HUD>().goToMainMenu();
        Frames(1);
        Assert.Equal(Scenes.Menu, Application.loadedLevelName);
        Assert.NotNull(Find<MainMenu>());
        // The data object must survive both scene loads, since its bool conversion is what is
        // checked.
        Assert.True(data);
    }

    [Fact]
    public void Characters_a_pick_changes_the_toggles_and_the_car_and_the_menu_shows_the_store() {
        data.CoinsCollected = 7;
        Application.LoadLevel(Scenes.Menu);
        Frames(1);
        // The menu must show the 7 coins set before the load and give the music the stored volume.
        Assert.True(GameObject.Find("Lady").GetComponent<UIToggle>().value);
        Assert.Equal("7", Find<coinsDisplay>().coinsLabel.text);
        Assert.Equal(data.MusicVolume, Find<musicVolume>().GetComponent<AudioSource>().volume);
        Find<setCharactersButtons>().setGiant();
        GUI.Press("Start");
        Frames(3);
        // Picking Giant must spawn Giant's car, whose first audio source takes the stored sound
        // volume.
        Assert.Equal("Giant(Clone)", Car.PlayerCar.name);
        Assert.Equal(data.SoundVolume, Car.PlayerCar.GetComponentsInChildren<AudioSource>()[0].volume);
        Application.LoadLevel(Scenes.Menu);
        Frames(1);
        Assert.True(GameObject.Find("Giant").GetComponent<UIToggle>().value);
    }

    [Fact]
    public void Leaderboard_signs_in_once_posts_while_signed_in_and_shows_the_board() {
        Application.LoadLevel(Scenes.Menu);
        Frames(1);
        // Loading the menu must sign in and clear the first-access flag.
        Assert.True(data.Logged);
        Assert.False(data.FirstAcces);
        LeaderboardGoogle leaderboard = data.GetComponent<LeaderboardGoogle>();
        PlayGamesPlatform games = (PlayGamesPlatform)Social.Active;
        leaderboard.postToLeaderBoard(50);
        leaderboard.signOut();
        leaderboard.postToLeaderBoard(60);
        // Only the score posted while signed in reaches the board, and 60, posted after signOut,
        // is dropped.
        Assert.Equal(new long[] { 50 }, games.Scores["YOUR_LEADERBOARD_ID"]);
        GameObject.Find("LeaderboardButton").SendMessage("OnClick");
        Assert.True(games.authenticated);
        leaderboard.showSpecificLeaderBoard();
        Application.LoadLevel(Scenes.Menu);
        Frames(1);
        // Reloading the menu must keep the same platform object rather than activate a new one.
        Assert.Same(games, Social.Active);
    }

    [Fact]
    public void Car_animation_and_sound_follow_speed_and_steer_and_land_after_airtime() {
        Car car = Play();
        Animator animator = car.GetComponent<animationsController>().animator;
        AudioSource engine = car.GetComponentsInChildren<AudioSource>()[0];
        Input.SetAxis("Vertical", 1);
        Input.SetAxis("Horizontal", 1);
        Frames(20);
        Assert.True(engine.isPlaying);
        // Pitch follows Lerp(0.1, 1.2, speed factor), so a factor of 0.5 gives 0.65.
        Assert.Equal(Mathf.Lerp(0.1f, 1.2f, car.GetSpeedFactor), engine.pitch, 3);
        Assert.True(animator.GetFloat("velocity") > 5);
        // Under full steer, turning must lie strictly between 0 and 1, so it eases toward the
        // input rather than copying it.
        Assert.True(animator.GetFloat("turning") > 0 && animator.GetFloat("turning") < 1);
        Input.SetAxis("Horizontal", 0);
        // Leaving the ground must put the car in the air at once, and landing 20 frames later must
        // raise impact for one frame only.
        Reach("Ground", "Exit");
        Assert.True(car.InAir);
        Frames(20);
        Reach("Ground");
        Frames(1);
        Assert.True(animator.GetBool("impact"));
        Frames(1);
        Assert.False(animator.GetBool("impact"));
    }
}
