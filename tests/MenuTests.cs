/*
 * Opens the menu and continue scenes as the example builds them and checks, with keys held frame
 * by frame, the highlight colour and Select sound, wrap-around at both ends, what return does on
 * each entry, the background's colour cycle and the clouds' scroll, and the continue screen's
 * animation, countdown and both endings.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
    /// <summary>
    /// Colours are compared with the stub's == within an epsilon, so values such as 0.85 need not
    /// match bit for bit.
    /// </summary>
    static readonly Color Highlight = new Color(0.85f, 0.84f, 0.2f);

    static Color ColorOf(string entry) => GameObject.Find(entry).GetComponent<Text>().color;

    [Fact]
    public void ArrowsMoveTheHighlightWithASoundAndReturnStartsTheLevel()
    {
        Play.Open("MenuScene");
        Play.Frames(1, "down");
        Assert.True(ColorOf("Exit") == Highlight && ColorOf("Start") == Color.white);
        Assert.Equal(new[] { "Select" }, Host.TakeSounds());
        // Left is not a menu key, so the highlight stays on Exit and nothing sounds.
        Play.Frames(1, "left");
        Assert.True(ColorOf("Exit") == Highlight);
        Assert.Empty(Host.TakeSounds());
        Play.Frames(1, "up");
        Assert.True(ColorOf("Start") == Highlight && ColorOf("Exit") == Color.white);
        Play.Frames(1, "return");
        Assert.Equal("Act1", Host.scene);
    }

    [Fact]
    public void ReturnOnExitQuits()
    {
        Play.Open("MenuScene");
        Play.Frames(1, "down");
        Play.Frames(1, "return");
        Assert.True(Host.quit);
        Assert.Equal("MenuScene", Host.scene);
    }

    [Fact]
    public void TheHighlightWrapsAtBothEnds()
    {
        Play.Open("MenuScene");
        // Up from Start, the first entry, wraps to Exit; after a keyless frame, down from Exit
        // wraps back to Start.
        Play.Frames(1, "up");
        Assert.True(ColorOf("Exit") == Highlight && ColorOf("Start") == Color.white);
        Play.Frames(1);
        Play.Frames(1, "down");
        Assert.True(ColorOf("Start") == Highlight && ColorOf("Exit") == Color.white);
    }

    [Fact]
    public void TheBackgroundTurnsOrangeAndBackAndTheCloudsScrollRound()
    {
        Play.Open("MenuScene");
        Image background = GameObject.Find("Background").GetComponent<Image>();
        Transform clouds = GameObject.Find("ScrollingBackground").transform;
        // The clouds move one pixel a frame: 250 frames take x from 640 to 390, 640 frames reach
        // 0, and the next frame puts them back at 640.
        Play.Frames(250);
        Assert.Equal(0.59f, background.color.g, 1);
        Assert.Equal(0.03f, background.color.b, 1);
        Assert.Equal(390, clouds.position.x);
        Assert.Equal(475, clouds.position.y);
        // By frame 500 green and blue are back near 1, so the colour cycle has returned to white.
        Play.Frames(250);
        Assert.Equal(1, background.color.g, 1);
        Assert.Equal(1, background.color.b, 1);
        Play.Frames(140);
        Assert.Equal(0, clouds.position.x);
        Play.Frames(1);
        Assert.Equal(640, clouds.position.x);
    }
}

public class ContinueTests
{
    [Fact]
    public void AKeyInTheWaitStopsTheMusicAndContinuesIntoTheLevel()
    {
        Play.Open("GameOverScene");
        Animator figure = GameObject.Find("Figure").GetComponent<Animator>();
        Text count = GameObject.Find("Countdown").GetComponent<Text>();
        AudioSource music = GameObject.Find("ContinueScreen").GetComponent<AudioSource>();
        // The figure is Running at frame 100, Stopping by 120 and Waiting by 150, when the
        // countdown shows 9.
        Play.Frames(100);
        Assert.Equal("Running", figure.state);
        Play.Frames(20);
        Assert.Equal("Stopping", figure.state);
        Play.Frames(30);
        Assert.Equal("Waiting", figure.state);
        Assert.Equal("9", count.text);
        Host.TakeSounds();

        // Return starts the walk, stops the music and plays Continue; 250 frames later Act1 is
        // loaded with 3 lives.
        Play.Frames(1, "return");
        Assert.Equal("Walking", figure.state);
        Assert.False(music.isPlaying);
        Assert.Equal(new[] { "stop ContinueMusic", "Continue" }, Host.TakeSounds());
        Play.Frames(250);
        Assert.Equal("Act1", Host.scene);
        Assert.Equal(3, GameController.instance.currentLives);
    }

    [Fact]
    public void WithNoKeyTheWaitEndsOnceTheCountIsBelowOneAndTheMenuLoads()
    {
        Play.Open("GameOverScene");
        Animator figure = GameObject.Find("Figure").GetComponent<Animator>();
        int frame = 0, waitStart = 0;
        for (; figure.state != "Walking" && frame < 1000; frame++)
        {
            if (figure.state == "Waiting" && waitStart == 0) waitStart = frame;
            Play.Frames(1);
        }
        // With no key, the time from the first Waiting frame to Walking is 450 to 452 frames; the
        // 1000 frame cap keeps a stuck figure from looping forever.
        Assert.InRange(frame - waitStart, 450, 452);
        Assert.Equal("Walking", figure.state);
        Play.Frames(250);
        Assert.Equal("MenuScene", Host.scene);
        Assert.DoesNotContain("Continue", Host.TakeSounds());
    }
}
