/*
 * Runs xUnit tests against the enemy, door, keypad, key, camera, jumpscare and game-over rules in
 * a Unity scene through helpers inherited from Play. Each test changes scene objects directly,
 * such as stance flags, positions, lock flags, private fields or the game day. It then advances
 * the game with Host.Step or Wait. Finally it asserts on component fields or on the text entries
 * that Saw and Count look up.
 */
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class RuleTests : Play
{
    [Theory]
    [InlineData(false, true, false, 13)]
    [InlineData(false, false, true, 9)]
    [InlineData(true, true, false, 7)]
    [InlineData(true, false, true, 5)]
    [InlineData(true, false, false, 4)]
    [InlineData(false, false, false, 6.5f)]
    public void TheEnemySeesThePlayerWithinTheRadiusOfHisStance(bool crouch, bool run, bool walk, float radius)
    {
        // The two offsets bracket the radius. With radius 13 the enemy is placed at x 12.9, which
        // expects RUN_SPEED, and at x 13.1, which expects WALK_SPEED. Each pass restarts Main, so
        // the two placements share no state.
        foreach (float offset in new[] { -0.1f, 0.1f })
        {
            Scenes.Start("Main");
            PlayerMotor motor = Get<PlayerMotor>("Player");
            // A disabled MonoBehaviour gets no Update calls, so the motor's own frame logic does
            // not run while the flags below are set by hand.
            motor.enabled = false;
            motor.playerIsCrouch = crouch;
            motor.playerIsRunning = run;
            motor.playerIsWalking = walk;
            // Stop is true only when neither run nor walk is set, so the all-false rows cover
            // standing still.
            motor.playerIsStop = !run && !walk;
            Granny granny = Get<Granny>("Granny");
            granny.transform.position = new Vector3(radius + offset, 1, 0);
            Host.Step();
            Assert.Equal(offset < 0 ? Granny.RUN_SPEED : Granny.WALK_SPEED, granny.speed);
        }
    }

    [Fact]
    public void AHiddenPlayerFarFromTheEnemyIsNeitherSeenNorAttacked()
    {
        Granny granny = Get<Granny>("Granny");
        granny.transform.position = new Vector3(0, 1, -12);
        StandAt(0, -4);
        Host.Step();
        Assert.Equal(Granny.WALK_SPEED, granny.speed);
        Wait(5);
        Assert.False(Saw("anim Granny attack2!"));
        Assert.Equal(Granny.myEnum.idle, granny.grannyEnum);
    }

    [Fact]
    public void HiddenNearTheEnemyWhileSheStandsAtHerPatrolPointTheHidingPlaceIsStillAttacked()
    {
        Granny granny = Get<Granny>("Granny");
        granny.transform.position = new Vector3(0, 1, -9.5f);
        // All three patrol points sit on the enemy, which gives her no leg to walk; that is why
        // speed is expected to be 0.
        foreach (string patrol in new[] { "Patrol0", "Patrol1", "Patrol2" })
        {
            Get(patrol).transform.position = granny.transform.position;
        }
        // Crouching at z -4 leaves the player 5.5 from an enemy at z -9.5, which is beyond the
        // crouching-still radius of 4 in the theory rows. The attack is therefore expected on the
        // hiding place, not on a sighting.
        Host.PressButton("Crouch");
        StandAt(0, -4);
        Assert.Equal(0, granny.speed);
        Wait(4);
        Assert.True(Saw("anim Granny attack2!"));
    }

    [Fact]
    public void ThePatrolRunsOnlyFarFromThePlayer()
    {
        Granny granny = Get<Granny>("Granny");
        Host.Step();
        Assert.Equal(Granny.RUN_SPEED, granny.speed);
        StandAt(0, 20);
        Assert.Equal(Granny.WALK_SPEED, granny.speed);
    }

    [Theory]
    [InlineData(0, Granny.RUN_SPEED)]
    [InlineData(1, Granny.WALK_SPEED)]
    public void AnUnseenNoiseGetsARunOnEvenPatrolIndicesAndAWalkOnOddOnes(int patrol, float speed)
    {
        Granny granny = Get<Granny>("Granny");
        Host.Step();
        // randCount is a private instance field, so both NonPublic and Instance flags are needed
        // to set it. Index 0 is expected to give a run and index 1 a walk.
        typeof(Granny).GetField("randCount", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(granny, patrol);
        granny.tableDropPlayerPos = new Vector3(0, 1, 10);
        granny.DropTable();
        Host.Step();
        Assert.Equal(speed, granny.speed);
    }

    [Fact]
    public void TheEnemyOpensNoLockedDoor()
    {
        Get<Interactable>("HallDoor").locked = true;
        Wait(6);
        Assert.False(Get<Animator>("HallDoor").GetBool("open"));
    }

    [Fact]
    public void TheKeypadWantsExactlyItsCode()
    {
        Interactable door = Get<Interactable>("KeypadDoor");
        // Tap x is -2.75 + 0.5 * number, so 2 gives -1.75 and 7 gives 0.75. The door must still be
        // locked after these five taps.
        foreach (int number in new[] { 2, 1, 4, 5, 7 })
        {
            TapAt(-2.75f + 0.5f * number, 0);
        }
        Assert.True(door.locked);
        // Tapping -1.75 again enters 2 a second time, and only after this sixth entry is the door
        // expected to unlock.
        TapAt(-1.75f, 0);
        Assert.True(Saw("material Key2 off"));
        Assert.False(door.locked);
    }

    [Fact]
    public void TheKeyButtonShowsOnlyForTheRightKeyFacingALockedLockInRange()
    {
        // The button must stay hidden at (-4, 2.5) and at (8, 4), appear only at (-4, 4), and
        // vanish one step after RedDoor is unlocked.
        TapAt(-4, 0);
        StandAt(-4, 2.5f);
        Assert.Null(Get("KeyButton"));
        StandAt(8, 4);
        Assert.Null(Get("KeyButton"));
        StandAt(-4, 4);
        Assert.NotNull(Get("KeyButton"));
        Get<Interactable>("RedDoor").locked = false;
        Host.Step();
        Assert.Null(Get("KeyButton"));
    }

    [Fact]
    public void AnItemOfNoHolderGoesToThePlaceHolder()
    {
        // Renaming the axe to Bucket is what gives it no matching holder; both its new parent and
        // its x position are checked.
        Get<Obj>("FireAxe").itemName = "Bucket";
        TapAt(4, 0);
        Assert.Same(Get("placeHolder").transform, Get("FireAxe").transform.parent);
        Assert.Equal(Get("placeHolder").transform.position.x, Get("FireAxe").transform.position.x);
    }

    [Fact]
    public void TheSecretCameraSpotsOncePerApproach()
    {
        // Waiting in place must not raise the count past 1; only leaving and returning adds a
        // second detection.
        StandAt(-10, 0);
        Wait(1);
        Assert.Equal(1, Count("sound cameraDetect"));
        StandAt(0, 0);
        StandAt(-10, 0);
        Assert.Equal(2, Count("sound cameraDetect"));
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void OnlyTheWoodOrOnlyTheGoldKeyIsNoEscape(bool wood)
    {
        // Each branch collects just one of the two pieces, and one second later no EndGame scene
        // is expected.
        if (wood)
        {
            TapAt(4, 0);
            TapAt(4, 4);
        }
        else
        {
            TapAt(8, 0);
            StandAt(8, 4);
            Host.Click("KeyButton");
        }
        Wait(1);
        Assert.False(Saw("scene EndGame"));
    }

    [Theory]
    [InlineData(1, false, true, true)]
    [InlineData(2, true, false, false)]
    [InlineData(3, false, true, true)]
    [InlineData(4, false, true, true)]
    [InlineData(5, true, false, false)]
    [InlineData(6, false, false, false)]
    public void EachDayHasItsJumpscaresAndPastDayFiveTheGameIsOver(int day, bool first, bool second, bool third)
    {
        Host.Step();
        GameManager.Instance.day = day;
        SceneManager.LoadScene("Main");
        Wait(5);
        // Each Get result is used through its implicit bool conversion, which is false for a
        // missing object.
        Assert.Equal(new[] { first, second, third }, new bool[] { Get("Jumpscare"), Get("Jumpscare2"), Get("Jumpscare3") });
        Assert.Equal(day > 5, (bool)Get("GameOverPanel"));
        Assert.Equal(day > 5, Get<PlayerMotor>("Player").freeze);
    }

    [Fact]
    public void TheGameOverRestartStartsDayOne()
    {
        Host.Step();
        GameManager.Instance.day = 6;
        SceneManager.LoadScene("Main");
        Wait(1);
        Host.Click("RestartButton");
        Host.Step();
        Assert.Equal(1, GameManager.Instance.day);
        // Three Main loads are expected in total, which counts the explicit load above and the one
        // from the restart button.
        Assert.Equal(3, Count("scene Main"));
    }
}
