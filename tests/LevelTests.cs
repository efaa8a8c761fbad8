/*
 * These are xUnit tests that drive the Act1 scene frame by frame through the Play helpers, holding
 * named keys. They then check the game controller, the HUD text, the player's states, animation
 * and speed, and the camera. Each test opens the level itself, so tests only share the kept
 * controller. Host.TakeSounds is read here as the sounds played since its last call, which is why
 * one test calls it once just to discard them.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class LevelStartTests
{
    /// <summary>
    /// Each untagged object named "Image" is reduced to the sum of its x and y, so a card at (560,
    /// 630) gives 1190. The order follows what FindGameObjectsWithTag returns.
    /// </summary>
    static float[] Cards() => GameObject.FindGameObjectsWithTag("Untagged")
        .Where(go => go.name == "Image").Select(go => go.transform.position.x + go.transform.position.y).ToArray();

    [Fact]
    public void TheLevelMakesOneKeptControllerWhoseTitleCardsComeAndGoBeforeThePlayerMoves()
    {
        Play.Open("Act1");
        GameController game = GameController.instance;
        Assert.Single(GameObject.FindGameObjectsWithTag("GameController"));
        Assert.Same(game.startState, game.currentState);
        Transform player = GameObject.Find("Player").transform;
        Play.Frames(60, "right");
        float[] shown = Cards();
        // After 60 frames the four cards sit at fixed places, so the same array is expected again
        // below.
        Assert.Equal(new[] { 560f + 630, 700f + 520, 760f + 380, 307.6f + 700 }, shown);
        // Holding right for 80 more frames moves neither the cards nor the player, who stays at x
        // 0 while the controller is in startState.
        Play.Frames(80, "right");
        Assert.Equal(shown, Cards());
        Assert.Equal(0, player.position.x);
        // By 220 frames in all, the controller is in playState, the cards are gone, and right
        // arrow now moves the player.
        Play.Frames(80);
        Assert.Same(game.playState, game.currentState);
        Assert.Empty(Cards());
        Play.Frames(20, "right");
        Assert.True(player.position.x > 0);

        // The same controller survives a scene reload, and the reload adds no second one.
        SceneManager.LoadScene("Act1");
        Play.Frames(1);
        Assert.Same(game, GameController.instance);
        Assert.Single(GameObject.FindGameObjectsWithTag("GameController"));

        // A second controller destroys itself and brings no title cards.
        Object.Instantiate(Object.FindObjectOfType<Loader>().gameController);
        // The duplicate needs one frame to destroy itself.
        Play.Frames(1);
        Assert.Same(game, GameController.instance);
        Assert.Single(GameObject.FindGameObjectsWithTag("GameController"));
        Assert.Empty(Cards());
    }
}

public class HudTests
{
    /// <summary>
    /// This reads the Text component of the object with that name, and it throws if the object is
    /// missing.
    /// </summary>
    static string Shown(string name) => GameObject.Find(name).GetComponent<Text>().text;

    [Fact]
    public void TheHudShowsRingsScoreLivesAndTheTimeInTwoDigits()
    {
        Play.Open("Act1");
        // The Jawz would walk to the start and kill a player who waits there.
        Object.Destroy(GameObject.Find("Jawz"));
        // 500 frames showing "10" seconds fits fifty frames a second. 3250 frames in all then give
        // 65 s, shown as "01" and "05".
        Play.Frames(500);
        Assert.Equal(new[] { "0", "0", "3", "00", "10" }, new[] { "Rings", "Score", "Lives", "Minutes", "Seconds" }.Select(Shown));
        Play.Frames(2750);
        Assert.Equal("01", Shown("Minutes"));
        Assert.Equal("05", Shown("Seconds"));
    }
}

public class MovingTests
{
    [Fact]
    public void ArrowsRunJumpSpinAndLook()
    {
        GameObject player = Play.Act1();
        StateMachine states = player.GetComponent<StateMachine>();
        PhysicsController physics = player.GetComponent<PhysicsController>();
        Animator animator = player.GetComponentInChildren<Animator>();
        SpriteRenderer look = player.GetComponentInChildren<SpriteRenderer>();
        Play.Frames(30, "right");
        Assert.Equal("RunningState", states.CurrentState());
        Assert.Equal("Walking", animator.state);
        Play.Frames(1, "right", "space");
        Assert.Equal("JumpingState", states.CurrentState());
        Assert.Equal(new[] { "Jump" }, Host.TakeSounds());
        Play.Frames(10, "right");
        // A second space press in the air must not raise the upward speed to 5 or more.
        Play.Frames(1, "right", "space");
        Play.Frames(1, "right");
        Assert.True(physics.velocity.y < 5);
        Play.Frames(50, "right");
        Assert.Equal("RunningState", states.CurrentState());
        // Down while running starts a spin, and the spin reuses the Jumping animation.
        Play.Frames(1, "right", "down");
        Assert.Equal("SpinningState", states.CurrentState());
        Assert.Equal("Jumping", animator.state);
        Assert.Contains("Spin", Host.TakeSounds());
        // Left alone for 150 frames, the spin runs down to IdleState.
        Play.Frames(150);
        Assert.Equal("IdleState", states.CurrentState());
        Assert.Equal("Idle", look.sprite.name);
        Play.Frames(10, "left");
        Assert.True(look.flipX);
        Play.Frames(100);
        Assert.Equal("IdleState", states.CurrentState());
        // The look sprites last only while up or down is held, and one frame without the key
        // restores Idle.
        Play.Frames(5, "up");
        Assert.Equal("LookUp", look.sprite.name);
        Play.Frames(1);
        Assert.Equal("Idle", look.sprite.name);
        Play.Frames(5, "down");
        Assert.Equal("LookDown", look.sprite.name);
        Play.Frames(1);
        Assert.Equal("Idle", look.sprite.name);
    }

    [Fact]
    public void AJumpTakenWithAnArrowFromStandingAgainstAWallOrAsTheRunStartsIsAJump()
    {
        GameObject player = Play.Act1();
        StateMachine states = player.GetComponent<StateMachine>();
        Play.Frames(1, "right", "space");
        Assert.Equal("JumpingState", states.CurrentState());
        Assert.Equal(new[] { "Jump" }, Host.TakeSounds());

        // Pushing against the wall, the player is RunningState every other frame.
        Play.Frames(300, "left");
        // Because the state alternates, one extra frame makes sure the jump starts from
        // RunningState.
        if (states.CurrentState() != "RunningState") Play.Frames(1, "left");
        Host.TakeSounds();
        Play.Frames(1, "left", "space");
        Assert.Equal("JumpingState", states.CurrentState());
        Assert.Equal(new[] { "Jump" }, Host.TakeSounds());

        // Counts the frames from rest to the run animation, then jumps in the last of them.
        Animator animator = player.GetComponentInChildren<Animator>();
        Play.Frames(100);
        // Both counts start from the same place after two still frames, so the second run repeats
        // the first. The jump lands in the frame where the run animation begins.
        Play.Put(player, 70);
        Play.Frames(2);
        int frames = 0;
        for (; frames < 200 && animator.state != "Running"; frames++) Play.Frames(1, "right");
        Play.Put(player, 70);
        Play.Frames(2);
        Play.Frames(frames - 1, "right");
        Play.Frames(1, "right", "space");
        Assert.Equal("Jumping", animator.state);
    }

    [Fact]
    public void TheSpeedIsHeldToSixTheWayThePlayerFaces()
    {
        GameObject player = Play.Act1();
        Transform body = player.transform;
        Play.Frames(150, "right");
        float x = body.position.x;
        Play.Frames(10, "right");
        // The speed is 6 and each frame is 0.02 s, so ten frames move 6 × 0.02 × 10 = 1.2 units.
        Assert.Equal(1.2f, body.position.x - x, 3);
        // 150 frames of left are enough to reverse and reach -6.
        Play.Frames(150, "left");
        x = body.position.x;
        Play.Frames(10, "left");
        Assert.Equal(-1.2f, body.position.x - x, 3);
    }

    [Fact]
    public void TheRunAnimationStartsAbove4Point5AndEndsUnder3()
    {
        GameObject player = Play.Act1();
        PhysicsController physics = player.GetComponent<PhysicsController>();
        Animator animator = player.GetComponentInChildren<Animator>();
        for (int i = 0; i < 200 && animator.state != "Running"; i++) Play.Frames(1, "right");
        // The run animation takes over in the first frame where the speed passes 4.5.
        Assert.InRange(physics.velocity.x, 4.5f, 4.6f);
        // With no key held the player slows until walking resumes, just under 3.
        for (int i = 0; i < 200 && animator.state != "Walking"; i++) Play.Frames(1);
        Assert.InRange(physics.velocity.x, 2.9f, 3f);
    }
}

public class CameraTests
{
    [Fact]
    public void TheCameraFollowsThePlayerAtItsStartingOffset()
    {
        GameObject player = Play.Act1();
        Transform view = GameObject.FindGameObjectWithTag("MainCamera").transform;
        Play.Frames(100, "right");
        Play.Frames(1, "right", "space");
        Play.Frames(20, "right");
        // The offset of (2, 1.5) also holds in mid-jump.
        Assert.Equal(player.transform.position.x + 2, view.position.x, 3);
        Assert.Equal(player.transform.position.y + 1.5f, view.position.y, 3);
    }

    [Fact]
    public void TheCameraStaysWithinItsLimitsOnBothSides()
    {
        GameObject player = Play.Act1();
        Transform view = GameObject.FindGameObjectWithTag("MainCamera").transform;
        Play.Frames(60, "left");
        Assert.True(player.transform.position.x < -0.5f);
        // Following the player would put the camera below 1.5, but x is held at its lower limit of
        // 2.
        Assert.Equal(2, view.position.x);
        player.transform.position = new Vector3(88, 5, 0);
        Play.Frames(1);
        // At (88, 5) following would give (90, 6.5), which is clamped to 83 and 4.
        Assert.Equal(83, view.position.x);
        Assert.Equal(4, view.position.y);
        player.transform.position = new Vector3(40, -1, 0);
        Play.Frames(1);
        // A player y of -1 would give 0.5, which is raised to the lower limit of 1.5.
        Assert.Equal(1.5f, view.position.y);
    }
}
