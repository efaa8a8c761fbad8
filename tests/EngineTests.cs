/*
 * Builds a one-off scene of a 20-wide floor and a box body driven by TestScript at SPEED 10, then
 * checks that the body rests still, moves right while right is held, and rises while still moving
 * after one frame of space.
 */
using UnityEngine;
using Xunit;

public class EngineTests
{
    [Fact]
    public void TestScriptMovesAndJumpsABodyOnAFloor()
    {
        Host.Reset();
        Host.Register("Trial", () =>
        {
            var floor = new GameObject("Floor") { tag = "Floor" };
            floor.transform.position = new Vector3(0, -0.5f, 0);
            floor.AddComponent<BoxCollider2D>().size = new Vector2(20, 1);
            var body = new GameObject("Body");
            // The floor's top is at y 0 and the body is 0.5 tall, so a centre of 0.25 is at rest;
            // the first check expects it unchanged after 10 frames.
            body.transform.position = new Vector3(0, 0.25f, 0);
            body.AddComponent<Rigidbody2D>();
            body.AddComponent<BoxCollider2D>().size = new Vector2(0.5f, 0.5f);
            body.AddComponent<TestScript>().SPEED = 10;
        });
        Host.Load("Trial");
        Transform body = GameObject.Find("Body").transform;
        Play.Frames(10);
        Assert.Equal(0.25f, body.position.y, 3);
        Assert.Equal(0, body.position.x, 3);

        Play.Frames(30, "right");
        Assert.True(body.position.x > 0.1f);
        float x = body.position.x;
        Play.Frames(1, "right", "space");
        Play.Frames(10, "right");
        Assert.True(body.position.y > 0.5f);
        Assert.True(body.position.x > x);
    }
}
