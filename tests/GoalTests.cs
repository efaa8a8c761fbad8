/*
 * Drives Act1 from free play to the sign and after. The player is put at x 81.8, inside the sign's
 * trigger, and the tests check the sign, camera and sounds that same frame, the switch to the end
 * state 150 frames later, a frozen player and clock, the bonus tally counting into the total, and
 * the fade back to a fresh menu.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GoalTests
{
    // The tally's figures, told apart by their height: time bonus, ring bonus, total.
    static int[] Tally() => new[] { 432.5f, 387f, 271f }
        .Select(y => int.Parse(GameObject.FindGameObjectsWithTag("Untagged")
            .Single(go => go.name == "ScoreText" && go.transform.position.y == y).GetComponent<Text>().text)).ToArray();

    [Fact]
    public void TouchingTheSignEndsTheLevelWithATallyThenTheMenu()
    {
        GameObject player = Play.Act1();
        GameController game = GameController.instance;
        GameObject sign = GameObject.Find("GoalSign");
        // Standing at x 3 touches the ring there, behind the ring bonus of 100 checked below; that
        // frame's sounds are then cleared so only the sign's sound remains.
        Play.Put(player, 3);
        Play.Frames(1);
        Host.TakeSounds();
        Play.Put(player, 81.8f);
        Play.Frames(1);
        Assert.True(sign.GetComponent<Animator>().enabled);
        Assert.True(sign.GetComponentInChildren<ParticleSystem>().playing);
        Assert.Same(sign, GameObject.Find("Main Camera").GetComponent<CameraController>().currentAim);
        Assert.Equal(new[] { "GoalSign" }, Host.TakeSounds());
        Play.Frames(149);
        Assert.Same(game.playState, game.currentState);
        Play.Frames(1);
        Assert.Same(game.endState, game.currentState);
        Assert.False(sign.GetComponent<Animator>().enabled);
        Assert.Equal("SignEnd", sign.GetComponent<SpriteRenderer>().sprite.name);
        Assert.False(sign.GetComponentInChildren<ParticleSystem>().playing);
        Assert.Equal("GoalState", player.GetComponent<StateMachine>().CurrentState());
        Assert.Equal("Goal", player.GetComponentInChildren<Animator>().state);
        Assert.Equal(new[] { "stop Act1Music", "WinSound" }, Host.TakeSounds());
        int seconds = player.GetComponent<PlayerController>().time;
        float x = player.transform.position.x;
        Play.Frames(60, "right");
        Assert.Equal(x, player.transform.position.x);
        Assert.Equal(seconds, player.GetComponent<PlayerController>().time);
        // The time bonus is 470 times the clock's value, so 20 would give 9400, and the total
        // starts at 0.
        Assert.Equal(new[] { seconds * 470, 100, 0 }, Tally());

        // Each wait is capped at 600 frames so a broken count or fade fails the asserts instead of
        // hanging.
        for (int i = 0; i < 600 && !Host.TakeSounds().Contains("FinishCounter"); i++) Play.Frames(1);
        Assert.Equal(new[] { 0, 0, seconds * 470 + 100 }, Tally());
        for (int i = 0; i < 600 && Host.scene == "Act1"; i++) Play.Frames(1);
        Assert.True(FadeScreen.image.color == Color.black);
        Assert.Equal("MenuScene", Host.scene);
        Assert.True(GameController.instance == null);
        Play.Frames(1, "return");
        Assert.NotSame(game, GameController.instance);
        Assert.Same(GameController.instance.startState, GameController.instance.currentState);
    }

    [Fact]
    public void TheBonusesCountDownBy100ThenBy10ToExactlyNothingIntoTheTotal()
    {
        GameObject player = Play.Act1();
        Play.Put(player, 3);
        Play.Frames(1);
        Play.Put(player, 81.8f);
        for (int i = 0; i < 600 && !Host.TakeSounds().Contains("Counter"); i++) Play.Frames(1);
        var seen = new List<int[]> { Tally() };
        while (seen[^1][0] + seen[^1][1] > 0 && seen.Count < 1000)
        {
            Play.Frames(1);
            seen.Add(Tally());
        }
        // At least one time bonus must not be a whole hundred, so the steps of 10 are actually
        // reached.
        Assert.Contains(seen, t => t[0] % 100 != 0);
        for (int i = 1; i < seen.Count; i++)
        {
            int[] before = seen[i - 1], after = seen[i];
            // The time bonus empties before the ring bonus, by 100 while it holds at least 100 and
            // then by 10, and the total gains the same step: 150 goes to 50, then 40, on down to
            // 0.
            int bonus = before[0] > 0 ? 0 : 1, step = before[bonus] < 100 ? 10 : 100;
            Assert.Equal(before[bonus] - step, after[bonus]);
            Assert.Equal(before[2] + step, after[2]);
        }
        Assert.Equal(new[] { 0, 0 }, seen[^1].Take(2));
    }

    [Fact]
    public void TheSignFiresOnce()
    {
        GameObject player = Play.Act1();
        Play.Put(player, 81.8f);
        Play.Frames(1);
        // Leaving to x 75 and coming back must not set the sign off again: GoalSign and WinSound
        // each sound once over all 206 frames.
        Play.Put(player, 75);
        Play.Frames(5);
        Play.Put(player, 81.8f);
        Play.Frames(200);
        List<string> sounds = Host.TakeSounds();
        Assert.Single(sounds, "GoalSign");
        Assert.Single(sounds, "WinSound");
    }
}
