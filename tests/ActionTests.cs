/*
 * Runs the game's first act through the stub host one 0.02 s frame at a time and checks rings,
 * gadgets, enemies, damage and death from outside the scripts. Each test sets up the act with
 * Play's helpers and moves the player with Play.Put. It then runs frames with keys held and reads
 * tagged objects, UI texts, state names, velocities and the host's sound log. Host.TakeSounds
 * empties that log, so a later sound check sees only what played since the last take. A destroyed
 * object compares equal to null under the stub's Object operators, which is how the tests see that
 * something was removed.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RingTests
{
    [Fact]
    public void TouchingARingTakesItCountsItAndPlaysItsSound()
    {
        GameObject player = Play.Act1();
        Assert.Equal(5, GameObject.FindGameObjectsWithTag("Ring").Length);
        Play.Put(player, 3);
        Play.Frames(1);
        Assert.Equal(4, GameObject.FindGameObjectsWithTag("Ring").Length);
        Assert.Equal("1", GameObject.Find("Rings").GetComponent<Text>().text);
        // TakeSounds returns the log and empties it, so this exact match means the ring's sound is
        // the only one logged since the log was last emptied.
        Assert.Equal(new[] { "Ring" }, Host.TakeSounds());
    }

    [Fact]
    public void TheBouncingRingHopsOnTheFloorAndIsGoneAfterThreeSeconds()
    {
        Play.Open("Act1");
        Transform ring = Object.FindObjectOfType<RingBehaviour>().transform;
        Assert.True(Play.Hops(ring, 150) >= 3);
        // The ring must outlast the hops and vanish on the very next frame; 150 frames at the
        // stub's 0.02 s are the 3 s of the test's name.
        Assert.True(ring != null);
        Play.Frames(1);
        // Destroy only queues the object; the host kills it at the end of the frame, and from then
        // on the stub's == reports it equal to null.
        Assert.True(ring == null);
    }
}

public class GadgetTests
{
    [Fact]
    public void TheSpringTheBoosterAndTheSpinZonePushOrSpinThePlayer()
    {
        GameObject player = Play.Act1();
        Rigidbody2D body = player.GetComponent<Rigidbody2D>();
        Play.Put(player, 46);
        Play.Frames(1);
        // The host sends trigger messages at the end of Physics2D.Step, after that step has added
        // gravity, so a speed set in such a message reaches this check unchanged unless an Update
        // alters it, which lets the assertion hold to three decimals.
        Assert.Equal(12, body.velocity.y, 3);
        Assert.Equal(new[] { "Spring" }, Host.TakeSounds());
        Play.Put(player, 38);
        Play.Frames(1);
        Assert.Equal(20, body.velocity.y, 3);
        Play.Put(player, 48.5f);
        Play.Frames(60, "right");
        Assert.Equal("SpinningState", player.GetComponent<StateMachine>().CurrentState());
    }

    [Fact]
    public void TheSwitchSwapsItsBlocksAndHalfASecondLaterItsTriggersAndStateChangers()
    {
        // Sets GH_52's private static field activation to true before the act is built; if the
        // field were renamed, GetField would return null and SetValue would throw
        // NullReferenceException.
        typeof(GH_52).GetField("activation", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, true);
        GameObject player = Play.Act1();
        GH_52 swap = Object.FindObjectOfType<GH_52>();
        Play.Put(player, 54);
        Play.Frames(1);
        Assert.Equal(new[] { false, true }, new[] { swap.block1.activeSelf, swap.block2.activeSelf });
        Assert.Equal(new[] { true, false }, new[] { swap.trigger1.activeSelf, swap.trigger2.activeSelf });
        // 25 frames of 0.02 s make the half second after which the triggers and state changers
        // follow the blocks.
        Play.Frames(25);
        Assert.Equal(new[] { false, true }, new[] { swap.trigger1.activeSelf, swap.trigger2.activeSelf });
        Assert.Equal(new[] { false, true }, new[] { swap.stateChanger1.activeSelf, swap.stateChanger2.activeSelf });
    }
}

public class EnemyTests
{
    [Fact]
    public void JumpingOntoAnEnemyDestroysItAndLeavesAnExplosionAndAHoppingAnimal()
    {
        GameObject player = Play.Act1();
        Play.Put(player, 20);
        Transform jawz = GameObject.Find("Jawz").transform;
        while (jawz.position.x > 21.1f) Play.Frames(1);
        Play.Frames(1, "space");
        for (int i = 0; i < 80 && jawz != null; i++) Play.Frames(1);
        Assert.True(jawz == null);
        Assert.Equal(100, player.GetComponent<PlayerController>().score);
        Assert.True(player.GetComponent<Rigidbody2D>().velocity.y > 0);
        Assert.Contains("EnemyDeath", Host.TakeSounds());
        GameObject explosion = GameObject.Find("Explosion(Clone)");
        Transform animal = Object.FindObjectOfType<AnimalBehaviour>().transform;
        Play.Frames(25);
        Assert.True(explosion == null);
        Assert.True(Play.Hops(animal, 100) >= 2);
        Assert.True(animal != null);
        Play.Frames(26);
        Assert.True(animal == null);
    }

    [Fact]
    public void TheChopperBobsTheJawzMovesLeftAndTheBlastoidFiresEveryFiveSeconds()
    {
        Play.Open("Act1");
        Transform chopper = GameObject.Find("Chopper").transform, jawz = GameObject.Find("Jawz").transform;
        Play.Frames(1);
        Assert.Equal("Laser", GameObject.Find("Blastoid").GetComponent<Animator>().state);
        // Exactly one "(Clone)" in the name: "Laserball(Clone)" splits into two parts and leaves
        // one after Skip(1), while a copy of a copy, "Laserball(Clone)(Clone)", would leave two.
        Assert.Single(Object.FindObjectOfType<Laserball>().gameObject.name.Split("(Clone)").Skip(1));
        float highest = 0, lowest = 9;
        for (int i = 0; i < 100; i++, Play.Frames(1))
        {
            highest = Mathf.Max(highest, chopper.position.y);
            lowest = Mathf.Min(lowest, chopper.position.y);
        }
        Assert.InRange(highest, 3, 3.6f);
        Assert.InRange(lowest, 0.2f, 0.3f);
        Assert.Equal(27.98f, jawz.position.x, 2);
        // Counting frames since the scene opened: 1 + 100 + 149 = 250 with no laserball, then
        // frame 251 brings a new one, 250 frames or 5 s after the shot on frame 1.
        Play.Frames(149);
        Assert.Null(Object.FindObjectOfType<Laserball>());
        Play.Frames(1);
        Assert.NotNull(Object.FindObjectOfType<Laserball>());
    }
}

public class DamageTests
{
    [Fact]
    public void AHurtBoxTakesTheRingsKnocksThePlayerBackAndLeavesItFlashingAndSafeForThreeSeconds()
    {
        GameObject player = Play.Act1();
        StateMachine states = player.GetComponent<StateMachine>();
        SpriteRenderer look = player.GetComponentInChildren<SpriteRenderer>();
        Play.Put(player, 3);
        Play.Frames(1);
        Host.TakeSounds();
        Rigidbody2D body = player.GetComponent<Rigidbody2D>();
        Play.Put(player, 32);
        float before = 0;
        for (int i = 0; i < 100 && states.CurrentState() != "DamagedState"; i++)
        {
            // before keeps the horizontal speed from the frame just before the hit, so the
            // knock-back shows as a drop of more than 1.5.
            before = body.velocity.x;
            Play.Frames(1, "right");
        }
        Assert.Equal("DamagedState", states.CurrentState());
        Assert.Equal("Damaged", player.GetComponentInChildren<Animator>().state);
        Assert.Contains("Damage", Host.TakeSounds());
        Assert.Equal(0, player.GetComponent<PlayerController>().rings);
        Assert.True(body.velocity.x < before - 1.5f);
        bool flashed = false;
        for (int i = 0; i < 20; i++, Play.Frames(1)) flashed |= !look.enabled;
        Assert.True(flashed);

        // 33.7 is where the player with no rings dies in the next test; here, still safe after the
        // first hit, the player is idle after one frame, and 150 frames (3 s) later its sprite
        // shows and all 3 lives remain.
        Play.Put(player, 33.7f);
        Play.Frames(1);
        Assert.Equal("IdleState", states.CurrentState());
        Play.Frames(150);
        Assert.True(look.enabled);
        Assert.Equal(3, GameController.instance.currentLives);
    }

    [Fact]
    public void AHurtBoxWithNoRingsKills()
    {
        GameObject player = Play.Act1();
        Play.Put(player, 33.7f);
        Play.Frames(1);
        Assert.Equal("DeadState", player.GetComponent<StateMachine>().CurrentState());
        Assert.Equal(2, GameController.instance.currentLives);
    }

    [Fact]
    public void StandingInAHitBoxHurtsThePlayerAndSparesTheEnemy()
    {
        GameObject player = Play.Act1();
        Play.Put(player, 3);
        Play.Frames(1);
        Play.Put(player, 34, 0.75f);
        Play.Frames(1);
        Assert.Equal("DamagedState", player.GetComponent<StateMachine>().CurrentState());
        Assert.NotNull(GameObject.Find("Blastoid"));
        Assert.Equal(0, player.GetComponent<PlayerController>().score);
    }
}

public class DeathTests
{
    [Fact]
    public void DyingHopsFallsThroughTheFloorAndReloadsTheLevelWithALifeLess()
    {
        GameObject player = Play.Act1();
        GameController game = GameController.instance;
        Play.Put(player, 33.7f);
        Play.Frames(1);
        Assert.Equal("Dead", player.GetComponentInChildren<Animator>().state);
        Assert.Contains("Death", Host.TakeSounds());
        Play.Frames(20);
        Assert.True(player.transform.position.y > 0.5f);
        Play.Frames(60);
        Assert.True(player.transform.position.y < 0);
        float last = 0;
        // Runs until the controller is back in its start state, at most 200 frames (4 s); last
        // keeps the body's final y before the reload destroys it.
        for (int i = 0; i < 200 && Host.frame > 0 && game.currentState != game.startState; i++)
        {
            if (player != null) last = player.transform.position.y;
            Play.Frames(1);
        }
        Assert.Same(game.startState, game.currentState);
        // The reload waits for the body to fall 5 units under the camera's lowest y, 1.5.
        Assert.InRange(last, -3.5f, -3.3f);
        Assert.True(player == null);
        Assert.Same(game, GameController.instance);
        Assert.Single(GameObject.FindGameObjectsWithTag("GameController"));
        Assert.Contains(GameObject.FindGameObjectsWithTag("Untagged"), go => go.name == "Image");
        Play.Frames(1);
        Assert.Equal("2", GameObject.Find("Lives").GetComponent<Text>().text);
    }

    [Fact]
    public void FallingIntoThePitWithNoLivesLeftLoadsTheContinueScreenAndTheControllerIsGone()
    {
        GameObject player = Play.Act1();
        for (int lives = 3; lives > 0; lives--)
        {
            Play.Put(player, 66, 0);
            // Allows up to 300 frames (6 s) per fall; the loop also ends on a scene change or once
            // Find("Player") returns another object, as after a reload.
            for (int i = 0; i < 300 && Host.scene == "Act1" && GameObject.Find("Player") == player; i++) Play.Frames(1);
            Assert.Equal(lives - 1, GameController.instance.currentLives);
            if (lives > 1) player = Play.WaitForPlay();
        }
        Play.Frames(1);
        Assert.Equal("GameOverScene", Host.scene);
        // Under the stub's Object equality this also holds when the controller has been destroyed
        // rather than cleared.
        Assert.True(GameController.instance == null);
        Assert.Empty(GameObject.FindGameObjectsWithTag("GameController"));
    }
}
