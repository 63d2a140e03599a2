/*
 * Plays the game in the stubbed engine and checks the result: each test's Play constructor sends
 * all trace output into a StringWriter and starts scene Main, and the test then drives the game
 * with Host steps, axes, button presses and clicks before checking object state and the trace.
 * Time moves in fixed 0.02-second steps, so waits and trace times come out the same on every run.
 * Tests run one at a time because Host, Input and the scene's objects are static state that every
 * test shares. Saw, Count and Lines compare trace lines with their "[time]" prefix stripped, while
 * SawAt checks the time as well.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityStandardAssets.Characters.FirstPerson;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Builds scene Main through the example's builders, as the program does, and reads the trace.
/// </summary>
public abstract class Play
{
    readonly StringWriter trace = new StringWriter();

    /// <summary>
    /// Host.Out is set before the scene is built, so the lines written while Main starts are kept
    /// as well; this is why the reload in ACatchCostsADayAndTheNextDayStarts counts "scene Main"
    /// twice.
    /// </summary>
    protected Play()
    {
        Host.Out = trace;
        Scenes.Start("Main");
    }

    protected static GameObject Get(string name) => GameObject.Find(name);
    /// <summary>
    /// Unlike Get, this throws NullReferenceException when no object active in the hierarchy has
    /// the name, because GameObject.Find then gives null.
    /// </summary>
    protected static T Get<T>(string name) => GameObject.Find(name).GetComponent<T>();
    protected static Transform Player => GameObject.Find("Player").transform;
    protected static void Wait(float seconds) => Host.Run(seconds);

    // Puts the player at (x, z), facing the rows ahead, for one step.
    protected static void StandAt(float x, float z)
    {
        Player.position = new Vector3(x, 1, z);
        Host.Step();
    }

    protected static void TapAt(float x, float z)
    {
        StandAt(x, z);
        Host.PressButton("Fire1");
    }

    /// <summary>
    /// Each raw line loses everything up to its first ']' and is trimmed, so "[2.50] sound breath"
    /// becomes "sound breath"; a line with no ']' is kept whole, since IndexOf gives -1 and the
    /// substring then starts at 0.
    /// </summary>
    protected string[] Lines => trace.ToString().Split('\n').Select(l => l.Substring(l.IndexOf(']') + 1).Trim()).ToArray();
    protected bool Saw(string line) => Lines.Contains(line);
    /// <summary>
    /// Checks the raw trace, so the time must be spelled as the trace writes it, such as "2.50",
    /// and the line must end right at its newline.
    /// </summary>
    protected bool SawAt(string time, string line) => trace.ToString().Contains("[" + time + "] " + line + "\n");
    protected int Count(string line) => Lines.Count(l => l == line);
    protected void Forget() => trace.GetStringBuilder().Clear();
}

public class JobTests : Play
{
    [Fact]
    public void ADayStartsFrozenAndFreesThePlayerAtFourSeconds()
    {
        Host.Step();
        PlayerMotor motor = Get<PlayerMotor>("Player");
        MouseLook mouseLook = Get<MouseLook>("Player");
        // GameObject.Find sees only objects active in the hierarchy, so a null PlayerLeg means the
        // leg is hidden or absent at the start.
        Assert.True(motor.freeze && !mouseLook.enabled && Get("PlayerLeg") == null);
        Assert.True(Get<Animator>("Faded").GetBool("open"));
        // One step plus 3.46 seconds passes 2.50, when the breath sound is expected; the look
        // stays locked until the next 0.06 seconds have gone by.
        Wait(3.46f);
        Assert.True(SawAt("2.50", "sound breath"));
        Assert.False(mouseLook.enabled);
        Wait(0.06f);
        Assert.True(mouseLook.enabled && Get<MouseLook>("Cam").enabled);
        Wait(0.5f);
        // Cam itself still exists, since Get<T> would throw otherwise, but it no longer has an
        // Animator.
        Assert.Null(Get<Animator>("Cam"));
        Assert.False(motor.freeze);
        Assert.True(Get("PlayerLeg") && Get("MoveJoystick") && Get("PauseButton") && !Get("Faded"));
    }

    [Fact]
    public void TheAxesMoveThePlayerInOneStance()
    {
        PlayerMotor motor = Get<PlayerMotor>("Player");
        Host.SetAxis("Vertical", 1);
        Wait(4.02f);
        Assert.Equal(0, Player.position.z);
        Assert.True(motor.playerIsStop && !motor.playerIsWalking && !motor.playerIsRunning);
        Wait(1);
        // One second of full Vertical input moves the running player 5 units, 0.1 per 0.02-second
        // step.
        Assert.Equal(5, Player.position.z, 3);
        Assert.True(motor.playerIsRunning && !motor.playerIsWalking && !motor.playerIsStop);
        Host.SetAxis("Vertical", 0.5f);
        Host.PressButton("Crouch");
        Wait(0.98f);
        // At half input and crouched, z gains only 1.25 in 0.98 seconds, against 5 per second when
        // running.
        Assert.Equal(6.25f, Player.position.z, 3);
        Assert.True(motor.playerIsCrouch && motor.playerIsWalking && !motor.playerIsRunning);
        Host.PressButton("Crouch");
        Assert.False(motor.playerIsCrouch);
        motor.enabled = false;
        Wait(1);
        // With the motor disabled, z ends at 6.3 after another second of input, only 0.05 past the
        // crouched reading.
        Assert.Equal(6.3f, Player.position.z, 3);
    }

    [Fact]
    public void TheMouseTurnsThePlayerAndTiltsTheCamera()
    {
        Host.SetAxis("Mouse X", 1);
        Wait(3.5f);
        // The look is still locked during the frozen start, so the player still faces +z.
        Assert.Equal(1, Player.forward.z, 3);
        Wait(0.92f);
        // Each step turns by axis 1 times the MouseLook sensitivity of 2, which is two degrees, so
        // 45 steps give the 90 degrees that point forward along +x.
        Assert.Equal(1, Player.forward.x, 3);
        Host.SetAxis("Mouse X", 0);
        Host.SetAxis("Mouse Y", 1);
        Wait(0.2f);
        // Ten steps of 2 degrees of pitch tilt the camera up 20 degrees, and sin 20 degrees is
        // 0.342.
        Assert.Equal(0.342f, Get("Cam").transform.forward.y, 3);
    }

    [Fact]
    public void TheEnemyPatrolsOpensDoorsAndChasesWhatSheSees()
    {
        Wait(6);
        Assert.True(Saw("anim Granny run=True") && Saw("anim Granny run=False") && Saw("anim HallDoor open=True"));
        Assert.Contains(Lines, l => l.StartsWith("sound GrannyFoodSteps"));
        Granny granny = Get<Granny>("Granny");
        // The player is seen for one step 6 units from Granny on z and is then moved back to the
        // origin without a step, so she must already be running from that one step.
        StandAt(granny.transform.position.x, granny.transform.position.z - 6);
        Player.position = new Vector3(0, 1, 0);
        Assert.Equal(Granny.RUN_SPEED, granny.speed);
        Wait(6.5f);
        Assert.True(Saw("anim Granny lookAround!"));
        Assert.NotEqual(0, granny.speed);
    }

    [Fact]
    public void ACatchCostsADayAndTheNextDayStarts()
    {
        Host.Step();
        GameManager manager = GameManager.Instance;
        AudioManager audio = AudioManager.Instance;
        Transform granny = Get("Granny").transform;
        // The player stands 2 units from Granny on z, close enough to be caught within 0.7
        // seconds.
        StandAt(granny.position.x, granny.position.z - 2);
        Wait(0.7f);
        Assert.True(Saw("sound scare5") && Saw("show DeadCam") && Saw("sound punchPlayerSound"));
        Wait(11.5f);
        Assert.True(Saw("show BloodScreen") && Saw("show Faded") && Saw("text DayText: You wake up ..") && Saw("ad interstitial"));
        // One "scene Main" line comes from the first build and one from the reload after the lost
        // day.
        Assert.Equal(2, Count("scene Main"));
        Assert.Equal(2, manager.day);
        // Assert.Same shows that both managers outlive the reload rather than being built again.
        Assert.Same(manager, GameManager.Instance);
        Assert.Same(audio, AudioManager.Instance);
    }

    [Fact]
    public void HiddenNearTheEnemyTheHidingPlaceIsAttacked()
    {
        // Granny is placed 5.5 units beyond the hiding spot at (0, -4) on z before the player
        // hides there.
        Get("Granny").transform.position = new Vector3(0, 1, -9.5f);
        StandAt(0, -4);
        Host.Step();
        Assert.True(Get<PlayerRaycast>("Player").hidden);
        Wait(4);
        Assert.True(Saw("anim Granny attack2!") && Saw("show DeadCam") && Saw("sound punchPlayerSound"));
    }

    [Fact]
    public void AnItemIsCarriedInItsHolderAndThrown()
    {
        // The red key is picked up from (-4, 0) into RedKeyHolder, and the key is lined up with
        // the holder on x.
        TapAt(-4, 0);
        Transform key = Get("RedKey").transform;
        Assert.True(Saw("sound pickUp") && Get("DropButton"));
        Assert.Same(Get("RedKeyHolder").transform, key.parent);
        Assert.Equal(Get("RedKeyHolder").transform.position.x, key.position.x);
        Host.SetAxis("Mouse X", 1);
        Wait(0.1f);
        // Turning with Mouse X shifts the held key's local x below 0 within five steps.
        Assert.True(key.localPosition.x < 0);
        Host.Click("DropButton");
        Wait(1.6f);
        Assert.True(Saw("destroy RedKey weaponSway"));
        Assert.Null(key.parent);
        Assert.True(key.GetComponent<Rigidbody>().velocity.z > 0);
        Assert.True(Saw("sound soundToPlay0") || Saw("sound soundToPlay1"));
        // tableDropPlayerPos.x ends at -4, the player's x at the throw.
        Assert.Equal(-4, Get<Granny>("Granny").tableDropPlayerPos.x);
    }

    [Fact]
    public void TheRightKeyOpensItsLock()
    {
        TapAt(-4, 0);
        StandAt(-4, 4);
        Assert.NotNull(Get("KeyButton"));
        Host.Click("KeyButton");
        Host.Step();
        Assert.False(Get<Interactable>("RedDoor").locked);
        Assert.True(Saw("sound keyOpenSound") && Get<Rigidbody>("RedLock") != null);
        Assert.Null(Get("RedKey"));
        Assert.Null(Get("KeyButton"));
    }

    [Fact]
    public void TheKeypadCodeUnlocksItsDoor()
    {
        foreach (int number in new[] { 1, 4, 5, 7 })
        {
            // Keypad button n is tapped from x = -2.75 + 0.5n, so the code 1, 4, 5, 7 is tapped
            // from x = -2.25, -0.75, -0.25 and 0.75.
            TapAt(-2.75f + 0.5f * number, 0);
        }
        Assert.True(Saw("sound button") && Saw("material Key7 on"));
        Assert.False(Get<Interactable>("KeypadDoor").locked);
    }

    [Fact]
    public void ATapOpensAnUnlockedDoorAndNotALockedOne()
    {
        Animator door = Get<Animator>("KeypadDoor");
        TapAt(0, 4);
        Assert.True(Saw("sound lockedSound") && !door.GetBool("open"));
        // Unlocking by hand leaves the player facing the same door, so the next press opens it and
        // the one after closes it again.
        Get<Interactable>("KeypadDoor").locked = false;
        Host.PressButton("Fire1");
        Assert.True(door.GetBool("open") && Saw("sound doorOpenSound"));
        Host.PressButton("Fire1");
        Assert.False(door.GetBool("open"));
    }

    [Fact]
    public void TheCutterCutsTheCablesAndStopsTheCamera()
    {
        TapAt(-10, 0);
        Assert.True(Saw("sound cameraDetect") && Get("CamCable"));
        Assert.Equal(-10, Get<Granny>("Granny").tableDropPlayerPos.x);
        TapAt(-8, 0);
        TapAt(-8, 4);
        Assert.True(Get<Animator>("Fence").GetBool("open") && Saw("sound cutterSound"));
        TapAt(-10, 0);
        Assert.True(Saw("sound cameraDown") && !Get("CamCable"));
        // Clearing the trace lets the walk away and back show that the cut camera no longer
        // detects the player.
        Forget();
        StandAt(0, 0);
        StandAt(-10, 0);
        Assert.False(Saw("sound cameraDetect"));
    }

    [Fact]
    public void TheAxeOnTheWoodAndTheGoldKeyInItsLockEscape()
    {
        TapAt(4, 0);
        TapAt(4, 4);
        Assert.True(Saw("sound woodDemolishSound") && !Get("Wood"));
        Host.Click("DropButton");
        TapAt(8, 0);
        StandAt(8, 4);
        Host.Click("KeyButton");
        Host.Step();
        // Opening the golden lock adds a Rigidbody to it, and the EndGame scene follows.
        Assert.True(Saw("add GoldenLock Rigidbody") && Saw("sound keyOpenSound") && Saw("scene EndGame"));
    }

    [Fact]
    public void TheEndingPlaysAndItsRestartStartsDayOne()
    {
        Host.Step();
        EndGameManager endGame = Object.FindObjectOfType<EndGameManager>();
        endGame.wood = endGame.goldenKey = true;
        Host.Step();
        Forget();
        Host.Step();
        AudioSource rain = Get<AudioSource>("Rain");
        Assert.Equal(0.1f, rain.volume);
        Wait(3);
        // The rain volume rises from 0.1 to 0.4 over three seconds and reaches 0.6 one second
        // later.
        Assert.Equal(0.4f, rain.volume);
        Wait(1);
        Assert.Equal(0.6f, rain.volume);
        Assert.Null(Get("EndMaterials"));
        Wait(6);
        Assert.Equal(new[] { "doorLocked", "doorLocking", "doorSound", "runFootsteps", "breathSound", "laughSound", "runFootsteps" },
            Lines.Where(l => l.StartsWith("sound ")).Select(l => l.Substring(6)));
        Host.Click("RestartButton");
        Host.Step();
        Assert.Equal(1, GameManager.Instance.day);
        Assert.Equal("Main", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void AJumpscareScaresOnlyOnce()
    {
        StandAt(0, -8);
        Assert.True(Saw("sound scare2") && Get("Jumpscare3Ghost"));
        Wait(1.5f);
        Assert.Null(Get("Jumpscare3Ghost"));
        StandAt(0, 0);
        StandAt(0, -8);
        // Coming back to the spot after leaving it does not play scare2 again, so only one line
        // counts.
        Assert.Equal(1, Count("sound scare2"));
    }

    [Fact]
    public void ThePausePanelOpensAndCloses()
    {
        Wait(4.02f);
        Assert.Null(Get("PausePanel"));
        Host.Click("PauseButton");
        Assert.NotNull(Get("PausePanel"));
        Host.Click("CloseButton");
        Assert.Null(Get("PausePanel"));
    }

    [Fact]
    public void TheKitsComponentsWork()
    {
        // The BriteFen scene is started after Main, which the constructor has already built.
        Scenes.Start("BriteFen");
        Transform player = Get("LHPlayer").transform, cam = Get("LHCamera").transform, box = Get("Box").transform;
        Host.SetTouch(5);
        Wait(1);
        Host.SetTouch(0);
        // A touch delta of 5 held for one second, which is 50 steps, leaves the player at x 10, or
        // 0.2 per step.
        Assert.Equal(10, player.position.x, 3);
        Assert.True(cam.position.x > 5);
        // The box turns to face the player, so its forward x equals the x of the unit vector from
        // the box to the player.
        Assert.Equal((player.position - box.position).normalized.x, box.forward.x, 3);
        Assert.Contains(Lines, l => l.StartsWith("gui Press A/D"));
        Transform splat = Get("Splat").transform;
        Assert.True(splat.localScale.x > 1.4f && splat.position.y > 0 && splat.GetComponent<Renderer>().material.color.a < 1);

        box.gameObject.SendMessage("Enlarge");
        Assert.Equal(1.1f, box.localScale.x, 3);
        float camX = cam.position.x;
        box.gameObject.SendMessage("DestroyObject");
        box.gameObject.SendMessage("CreateEffect");
        Host.Step();
        GameObject atBox = Get("Splat(Clone)");
        // Renaming the first clone lets the next Find reach the second Splat(Clone), since Find
        // gives the first active match.
        atBox.name = "first";
        // One effect appears at the box, at x 3, and the other at the camera's x.
        Assert.Equal(3, atBox.transform.position.x, 3);
        Assert.Equal(camX, Get("Splat(Clone)").transform.position.x, 3);
        Wait(0.96f);
        Assert.NotNull(Get("Box"));
        Wait(0.04f);
        // The box lasts 0.96 seconds past the step and is gone 0.04 seconds later.
        Assert.Null(Get("Box"));
        Wait(1);
        Assert.True(!Get("first") && !Get("Splat(Clone)"));

        // With no target set, the camera script is expected to log a warning on the next step.
        cam.GetComponent<BriteFen.Misc.LHCamera>().target = null;
        Host.Step();
        Assert.Contains(Lines, l => l.StartsWith("log Warning! No target set"));
    }
}
