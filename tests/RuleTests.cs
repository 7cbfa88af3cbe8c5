/*
 * Checks, one at a time, the rules the jobs rest on: time-out events, result formatting,
 * checkpoint filtering, shield, brake, steer signs, failed sign-in, weighted joint choice, area
 * piece lists and pooling. Several tests build one component with new GameObject(...).AddComponent
 * or new, or call Host.Frame directly, so only the code under test runs. Static state a test
 * changes, such as the TimesUp subscription or Input.touches, is put back before the test ends.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The rules, branches and error paths the jobs rest on.</summary>
public class RuleTests : World {
    [Fact]
    public void TimesUp_fires_once_a_run_out_and_again_after_time_is_added_with_no_TimeAdded_listener() {
        int timesUp = 0;
        // The counter is unsubscribed in finally, because the event is static and would otherwise
        // keep counting in later tests.
        System.Action count = () => timesUp++;
        TimeManager.TimesUp += count;
        try {
            TimeManager time = new GameObject("Time").AddComponent<TimeManager>();
            time.RequestAddTime(1);
            // 30 frames (1.5 s) must run one added second out exactly once, with TimeLeft stopping
            // at 0, and adding time again must let the event fire again.
            Frames(30);
            Assert.Equal(1, timesUp);
            Assert.Equal(0, time.TimeLeft);
            time.RequestAddTime(1);
            Frames(30);
            Assert.Equal(2, timesUp);
        } finally {
            TimeManager.TimesUp -= count;
        }
    }

    [Fact]
    public void Result_screen_formats_minutes_with_padded_seconds_and_scores_time_coins_and_bonus() {
        Application.LoadLevel(Scenes.Game);
        Host.Frame(Step);
        ResultScreen result = Find<ResultScreen>();
        Assert.Equal("0:00", result.TimePlayedLabel.text);
        CollectableCoinCounter.Instance.AddCoin(20);
        TimeManager.Instance.RequestAddTime(65.5f);
        Assert.Equal(0, result.UI.alpha);
        // A single 65.5 s frame runs the added time out, and the screen stays hidden until then.
        // 65.5 s is 1 minute and 5.5 seconds, with the seconds padded to two digits: "1:05.5".
        Host.Frame(65.5f);
        Assert.Equal("1:05.5", result.TimePlayedLabel.text);
        Assert.Equal("17", result.BonusLabel.text);
        Assert.Equal("102", result.ScoresLabel.text);
        Assert.Equal(20, data.CoinsCollected);
    }

    [Fact]
    public void Checkpoint_fires_once_per_enable_for_its_tags_only_less_the_characters_level_delta() {
        Play("Lady");
        TimeManager time = TimeManager.Instance;
        float added = time.TimeLeft + time.TotalUsedTime;
        // Lady is checked against the delta at index 0.
        Assert.Equal(20 - data.GetLeveldeltaTime(0), added, 3);
        GameObject npc = new GameObject("Npc");
        // A collider under a new object named Npc hits the Checkpoint, and the start line is
        // reached a second time without re-enabling it. Neither may add time.
        GameObject.Find("Checkpoint").SendMessage("OnTriggerEnter", new GameObject("Body") { transform = { parent = npc.transform } }.AddComponent<Collider>());
        Reach("StartCheckpoint");
        Assert.Equal(added, time.TimeLeft + time.TotalUsedTime, 3);
        CheckpointBridge bridge = GameObject.Find("StartCheckpoint").GetComponent<CheckpointBridge>();
        // Disabling and then enabling the bridge re-arms it, so the next reach adds the same
        // amount again.
        bridge.enabled = false;
        bridge.enabled = true;
        Reach("StartCheckpoint");
        Assert.Equal(2 * added, time.TimeLeft + time.TotalUsedTime, 3);
    }

    [Fact]
    public void Shield_absorbs_a_dynamic_hit_without_slowing_the_car() {
        Car car = Play("Giant");
        Input.SetAxis("Vertical", 1);
        Frames(20);
        float speed = car.CurrentVelocity;
        Reach("Barrel");
        // The shield must absorb the barrel: speed exactly unchanged, shieldCount reading 1
        // afterward, and no collision effect spawned.
        Assert.Equal(speed, car.CurrentVelocity);
        Assert.Equal(1, car.Shield.shieldCount);
        Assert.Null(GameObject.Find("CollisionFx(Clone)"));
    }

    [Fact]
    public void Brake_slows_the_car_and_no_camera_means_no_crash() {
        Car car = Play();
        Input.SetAxis("Vertical", 1);
        Frames(20);
        float speed = car.CurrentVelocity;
        Input.SetKey(KeyCode.Space, true);
        // Holding Space for 5 frames (0.25 s) must take more than 5 off the speed.
        Frames(5);
        Input.SetKey(KeyCode.Space, false);
        Assert.True(car.CurrentVelocity < speed - 5);
        // With the camera cleared, a wall hit must not throw and must leave steering at 1 a frame
        // later.
        car.GetComponent<CarCollisions>().SetCamera(null);
        Reach("Wall");
        Frames(1);
        Assert.Equal(1, car.StearMult);
    }

    [Fact]
    public void Steer_signs_npc_left_is_positive_and_touch_zones_steer_on_the_screen_sides_only() {
        NpcInput npc = new NpcInput { Turning = NpcInput.Turn.Left };
        Assert.Equal(1, npc.GetSteer());
        npc.Turning = NpcInput.Turn.Right;
        Assert.Equal(-1, npc.GetSteer());

        Application.platform = RuntimePlatform.Android;
        // No frame runs here, so deltaTime is set by hand. A touch at 10% of the width steers
        // negative with full throttle, the middle only eases part way, and 90% raises the value.
        Time.deltaTime = Step;
        PlayerCarInput player = new PlayerCarInput();
        Input.touches = new[] { new Touch { position = new Vector2(Screen.width * 0.1f, 10) } };
        Assert.True(player.GetSteer() < 0);
        Assert.Equal(1, player.GetThrottle());
        Input.touches = new[] { new Touch { position = new Vector2(Screen.width * 0.5f, 10) } };
        float easing = player.GetSteer();
        Assert.True(easing < 0 && easing > -1);
        Input.touches = new[] { new Touch { position = new Vector2(Screen.width * 0.9f, 10) } };
        Assert.True(player.GetSteer() > easing);
        Input.touches = new Touch[0];
    }

    [Fact]
    public void Failed_sign_in_clears_Logged() {
        data.FirstAcces = false;
        data.Logged = true;
        Frames(1);
        // The call signs in through the default platform that World leaves active. That sign-in
        // fails, so Logged must turn false.
        data.GetComponent<LeaderboardGoogle>().showLeaderBoard();
        Assert.False(data.Logged);
    }

    [Fact]
    public void Next_connection_follows_the_weights() {
        LevelPieceDef def = new LevelPieceDef {
            connections = new[] { new LevelPieceConnection { jointName = "A", weight = 1 }, new LevelPieceConnection { jointName = "B", weight = 3 } }
        };
        // Weights 1 and 3 give A a quarter of the draws, 100 of 400 on average, and the range 50
        // to 150 allows for chance.
        int a = Enumerable.Range(0, 400).Count(i => def.GetNextConnection().jointName == "A");
        Assert.InRange(a, 50, 150);
        def.connections = new LevelPieceConnection[0];
        Assert.Null(def.GetNextConnection());
    }

    [Fact]
    public void Area_repeats_no_piece_until_its_list_is_used_up() {
        LevelArea area = Resources.Load("AreaA") as LevelArea;
        area.GenerateNextPieceList();
        NextLevelPiece[] first = { area.GetNextPiece(), area.GetNextPiece() };
        // Two draws from a fresh list must be different pieces, and a further draw must still
        // return one.
        Assert.NotSame(first[0], first[1]);
        Assert.NotNull(area.GetNextPiece());
    }

    [Fact]
    public void Pool_hands_back_a_returned_piece_reactivated() {
        LevelPiecePool pool = new GameObject("Pool").AddComponent<LevelPiecePool>();
        LevelPieceDef def = (Resources.Load("Pieces/AreaA/Intro", typeof(NextLevelPiece)) as NextLevelPiece).PieceDef;
        LevelPiece piece = LevelBuilder.CreateLevelPiece(ref pool, true, def, Vector3.one, Quaternion.identity);
        // Adding to the pool deactivates the piece. Asking for the same def with the pool flag set
        // must hand back that instance, active again and moved to the new position.
        pool.Add(piece);
        Assert.False(piece.GeomInstance.activeSelf);
        LevelPiece again = LevelBuilder.CreateLevelPiece(ref pool, true, def, Vector3.zero, Quaternion.identity);
        Assert.Same(piece, again);
        Assert.True(again.GeomInstance.activeSelf);
        Assert.Equal(Vector3.zero, again.GeomInstance.transform.position);
    }
}
