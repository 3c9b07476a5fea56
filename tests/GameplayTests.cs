// The gameplay classes behind the Lua wraps (path finding, movement, cameras, clicks, frame-rate
// sampling), each driven the way its wrap calls it, over the player loop.
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// Most facts step the player loop in whole frames through PlayerLoop and then check positions,
/// callbacks or counts. Every fact that creates game objects destroys them before it ends.
/// </summary>
public class GameplayTests : PlayerTest
{
    // 5 x 3 cells: a wall at x = 2 on rows 0 and 1, open on row 2.
    const string Map = "11011" + "11011" + "11111";

    [Fact]
    public void GridFindWay_GoesRoundABlockAndFindsNoWayThroughAClosedWall()
    {
        // Row by row, Map has a '0' at column 2 of rows 0 and 1 (the wall) and only '1's on row 2.
        var grid = new GridFindWay(5, 3, 0);
        grid.LoadData(5, 3, Map, 1);

        // A straight route along row 0 crosses the wall at (2, 0), so a path from (0, 0) to (4, 0)
        // has to drop to row 2 to get round it.
        Assert.True(grid.FindWay(0, 0, 4, 0));
        int count = grid.GetPathLenth();
        grid.GetPathPoint(0, out int x, out int y);
        Assert.Equal((0, 0), (x, y));
        grid.GetPathPoint(count - 1, out x, out y);
        Assert.Equal((4, 0), (x, y));
        // Every point the search returns, endpoints included, has to be an open cell.
        for (int i = 0; i < count; i++)
        {
            grid.GetPathPoint(i, out x, out y);
            Assert.False(grid.IsBlock(x, y));
        }
        // The straight line from (0, 0) to (4, 0) passes (2, 0), which is blocked, so IsWayLine
        // reports no clear line.
        Assert.False(grid.IsWayLine(0, 0, 4, 0));

        // Blocking (2, 2) closes column 2 on all three rows, so no route is left.
        grid.SetBlock(2, 2);
        Assert.False(grid.FindWay(0, 0, 4, 0));
        // A failed search leaves a path of length zero rather than the previous path.
        Assert.Equal(0, grid.GetPathLenth());
        // With the fifth argument set to true, the same search reports success even though no open
        // route exists.
        Assert.True(grid.FindWay(0, 0, 4, 0, true));

        // RevertBlock reopens (2, 2), so the detour through row 2 works again.
        grid.RevertBlock(2, 2);
        Assert.True(grid.FindWay(0, 0, 4, 0));
    }

    [Fact]
    public void MoveableObject_ArrivesOverFramesAndCallsItsMoveCallback()
    {
        var actor = new GameObject("Actor").AddComponent<MoveableObject>();
        var results = new List<int>();
        actor.SetMoveCallback(results.Add);
        actor.SetPosition(0f, 0f, 0f);

        // 6 units per second, 30 frames per second: 3 units take 15 frames.
        actor.MoveTo(3f, 0f, 0f, 6f);
        // At 6 units per second and 1/30 s per frame, 5 frames move the actor 0.2 × 5 = 1 unit, so
        // x should be within 0.9 to 1.1.
        PlayerLoop.RunFrames(5);
        Assert.InRange(actor.transform.position.x, 0.9f, 1.1f);
        Assert.Empty(results);

        // After 5 + 12 = 17 frames, more than the 15 needed, the actor has arrived. The callback
        // has fired exactly once with Arrived, and the position equals the target exactly.
        PlayerLoop.RunFrames(12);
        Assert.Equal(new[] { MoveableObject.Arrived }, results);
        Assert.Equal(new Vector3(3f, 0f, 0f), actor.transform.position);
        Object.DestroyImmediate(actor.gameObject);
    }

    [Fact]
    public void CameraFollow_KeepsItsDistanceToAMovingTarget()
    {
        var target = new GameObject("Role").transform;
        var follow = CameraFollow.Bind(new GameObject("Camera", typeof(Camera)));
        follow.Target = target;
        // With zoom smoothing at zero, the camera is expected to hold exactly 8 units from the
        // target, to 3 decimal places, both after the sync and after every frame.
        follow.ZoomSmoothing = 0f;
        follow.Distance = 8f;
        follow.SyncImmediate();
        Assert.Equal(8f, Vector3.Distance(follow.transform.position, target.position), 3);

        for (int i = 1; i <= 5; i++)
        {
            // Each step moves the target by (2, 0, 1), about 2.24 units. It goes from (2, 0, 1) up
            // to (10, 0, 5), and one frame must be enough for the camera to catch up.
            target.position = new Vector3(i * 2f, 0f, i);
            PlayerLoop.RunFrame();
            Assert.Equal(8f, Vector3.Distance(follow.transform.position, target.position), 3);
        }
        Object.DestroyImmediate(follow.gameObject);
        Object.DestroyImmediate(target.gameObject);
    }

    [Fact]
    public void CameraShake_MovesTheCameraAndPutsItBack()
    {
        var shake = new GameObject("Camera", typeof(Camera)).AddComponent<CameraShake>();
        // The static Shake call goes through CameraShake.instance, so the component has to be set
        // there first.
        CameraShake.instance = shake;
        var start = new Vector3(1f, 2f, 3f);
        shake.transform.localPosition = start;
        bool done = false;

        // Two swings at 20 radians per second: about 19 frames.
        CameraShake.Shake(2, Vector3.one, Vector3.zero, 0.5f, 20f, 0f, 1f, false, () => done = true);
        PlayerLoop.RunFrame();
        Assert.True(Vector3.Distance(shake.transform.localPosition, start) > 0.1f);

        // One frame plus 25 more is 26 frames, well past the roughly 19 frames the shake lasts. By
        // then the done callback has run and the local position is back within 1e-4 of the start.
        PlayerLoop.RunFrames(25);
        Assert.True(done);
        Assert.True(Vector3.Distance(shake.transform.localPosition, start) < 1e-4f);
        Object.DestroyImmediate(shake.gameObject);
    }

    [Fact]
    public void ClickManager_HandsAClickOnAClickableToItsListener()
    {
        // The MainCamera tag marks this as the scene's main camera. It sits at z = -10, facing the
        // collider at the origin.
        var camera = new GameObject("Main Camera", typeof(Camera)) { tag = "MainCamera" };
        camera.transform.position = new Vector3(0f, 0f, -10f);
        var manager = new GameObject("ClickManager").AddComponent<ClickManager>();
        var owner = new GameObject("Npc").AddComponent<ClickableObject>();
        var body = new GameObject("Body") { layer = GameLayers.Clickable };
        // The body stays inactive until the Clickable's Owner is set, so the component is enabled
        // only once it has an owner.
        body.SetActive(false);
        body.AddComponent<BoxCollider>();
        body.AddComponent<Clickable>().Owner = owner;
        body.SetActive(true);
        int clicks = 0, groundClicks = 0;
        owner.SetClickListener(() => clicks++);
        manager.ListenClickGround(hit => groundClicks++);

        Shared.Click();
        Assert.Equal(1, clicks);

        // Once the owner is no longer clickable, the click neither reaches its listener nor falls
        // through to the ground listener, so groundClicks stays 0.
        owner.SetClickable(false);
        Shared.Click();
        Assert.Equal(1, clicks);
        Assert.Equal(0, groundClicks);
        foreach (var go in new[] { camera, manager.gameObject, owner.gameObject, body }) Object.DestroyImmediate(go);
    }

    [Fact]
    public void FPSSampler_RaisesFPSEventWhenFramesAreSlow()
    {
        var sampler = new GameObject("FPS").AddComponent<FPSSampler>();
        sampler.SamplePeriod = 0.5f;
        sampler.ThresholdDeltaTime = 0.05f;
        var events = new List<int>();
        sampler.FPSEvent += events.Add;
        // The frame step is changed below, so it is saved here and restored in finally, even when
        // an assertion fails.
        float frame = PlayerLoop.frameDeltaTime;
        try
        {
            // Frames of 1/30 s (about 0.033 s) are under the 0.05 s threshold. Across 40 frames,
            // about 2.7 sample periods of 0.5 s, no event is raised.
            PlayerLoop.frameDeltaTime = 1f / 30f;
            PlayerLoop.RunFrames(40);
            Assert.Empty(events);

            // Frames of 0.1 s are over the threshold. Across 20 frames, 4 sample periods, an event
            // is raised, and the last one reports 10, which is 1 / 0.1.
            PlayerLoop.frameDeltaTime = 0.1f;
            PlayerLoop.RunFrames(20);
            Assert.NotEmpty(events);
            Assert.Equal(10, events[events.Count - 1]);
        }
        finally
        {
            PlayerLoop.frameDeltaTime = frame;
            Object.DestroyImmediate(sampler.gameObject);
        }
    }
}
