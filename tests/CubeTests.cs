using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class CubeTests
{
    GameObject cube = Program.CubeScene();
    Transform camera, follower, marker, post;
    AnchorController anchor;

    public CubeTests()
    {
        Host.Frame();
        camera = Camera.main.transform;
        follower = Host.All<CameraFollow>()[0].transform;
        marker = Host.All<TransformJoint>()[0].transform;
        anchor = Host.All<AnchorController>()[0];
        post = anchor.objectB;
    }

    /// <summary>
    /// Rounds the distance to two decimals, so the vectors must lie within about 0.005 of each
    /// other.
    /// </summary>
    static void Near(Vector3 expected, Vector3 actual) => Assert.Equal(0, Vector3.Distance(expected, actual), 2);

    /// <summary>
    /// Holds button 1 for one frame with the given axes, then lets 150 frames settle; the axes stay
    /// set afterwards, and only the button is released.
    /// </summary>
    void Drag(float mouseX, float mouseY)
    {
        Input.mouseButtons.Add(1);
        Input.axes["Mouse X"] = mouseX;
        Input.axes["Mouse Y"] = mouseY;
        Host.Frame();
        Input.mouseButtons.Clear();
        Host.Frame(150);
    }

    [Fact]
    public void VerticalRollsTheCubeAwayFromTheTurnedCameraOnTheGround()
    {
        // The drag turns the camera 90 degrees onto the minus x side, so forward input rolls the
        // cube towards plus x.
        Drag(45, 0);
        Input.axes["Vertical"] = 1;
        Host.Frame(30);

        Assert.True(cube.GetComponent<CubeMovementBasic>().isGrounded);
        Assert.Equal(0.5f, cube.GetComponent<Rigidbody>().angularDamping);
        Assert.True(cube.transform.position.x > 1);
        Assert.Equal(0, cube.transform.position.z, 3);
    }

    [Fact]
    public void HeldSpaceOnTheGroundJumpsOnceWithJumpSpeed()
    {
        Host.Set(cube.GetComponent<Jumper>(), "jumpSpeed", 2f);
        Input.keys.Add(KeyCode.Space);
        Host.Frame(2);
        Input.keys.Clear();
        Host.Frame();

        Assert.Equal(0.5f + 2 * 2 * Host.step, cube.transform.position.y, 4);
    }

    [Fact]
    public void InTheAirTheOtherDampingAndNoJump()
    {
        // Off the ground, Space must not jump the cube, and with no gravity y stays exactly 5.
        cube.transform.position = new Vector3(0, 5, 0);
        Input.keys.Add(KeyCode.Space);
        Host.Frame(5);

        Assert.False(cube.GetComponent<CubeMovementBasic>().isGrounded);
        Assert.Equal(0.05f, cube.GetComponent<Rigidbody>().angularDamping);
        Assert.Equal(5, cube.transform.position.y);
    }

    [Fact]
    public void TheFollowCameraClosesAStepOfTheGapButNotASmallerGap()
    {
        // A 0.05 step leaves the follower at (0, 5, -8); a step of 2 moves it only part of the
        // way, to (0, 5.5, -7.8).
        cube.transform.position = new Vector3(0, 0.5f, 0.05f);
        Host.Frame();
        Near(new Vector3(0, 5, -8), follower.position);

        cube.transform.position = new Vector3(0, 0.5f, 2);
        Host.Frame();
        Near(new Vector3(0, 5.5f, -7.8f), follower.position);
    }

    [Fact]
    public void TheMainCameraOrbitsItsTargetTurnsSwitchesResetsAndDrawsGizmos()
    {
        Host.Frame(150);
        Near(new Vector3(0, 6.5f, -8), camera.position);

        Drag(45, 0);
        Near(new Vector3(-8, 6.5f, 0), camera.position);
        Assert.Equal(90, camera.eulerAngles.y, 1);

        Host.All<StrategyCamera>()[0].SetTarget(post);
        Host.All<StrategyCamera>()[0].ResetCamera();
        Host.Frame(150);
        // The camera ends 10 from the post at (10, 0.5, 0) at a 45 degree pitch: 10 × sin 45° ≈
        // 7.07 in y and z, and 0.5 + 7.07 = 7.57 high.
        Near(new Vector3(10, 7.57f, 7.07f), camera.position);

        Host.DrawGizmos(camera.gameObject);
        Assert.Equal(new[] { "sphere (10.00, 0.50, 0.00) 0.5 " + Color.green, "line (10.00, 0.50, 0.00) " + camera.position + " " + Color.yellow,
            "ray (10.00, 0.50, 0.00) " + (camera.position - post.position).normalized * 10 + " " + Color.blue }, Gizmos.drawn);
    }

    [Fact]
    public void ThePitchIsHeldAtItsLimits()
    {
        // Pitch is read back as asin((y − 0.5) / 10); a drag of -100 ends at 70 degrees and a drag
        // of +100 at 20.
        Drag(0, -100);
        Assert.Equal(70, Mathf.Asin((camera.position.y - 0.5f) / 10) * Mathf.Rad2Deg, 1);

        Drag(0, 100);
        Assert.Equal(20, Mathf.Asin((camera.position.y - 0.5f) / 10) * Mathf.Rad2Deg, 1);
    }

    [Fact]
    public void TheMarkerTakesPositionAndYawAndTheAnchorStaysMidway()
    {
        // The anchor sits midway between the cube and the post: ((2 + 10) / 2, 0.5, (4 + 0) / 2) =
        // (6, 0.5, 2). The marker keeps only the cube's 90 degree yaw.
        cube.transform.position = new Vector3(2, 0.5f, 4);
        cube.transform.rotation = Quaternion.Euler(30, 90, 10);
        Host.Frame();

        Near(cube.transform.position, marker.position);
        Near(new Vector3(0, 90, 0), marker.eulerAngles);
        Near(new Vector3(6, 0.5f, 2), anchor.transform.position);
    }

    [Fact]
    public void TheAnchorStaysWhileOneEndIsUnset()
    {
        // With objectB cleared, the anchor keeps its earlier place instead of following the cube.
        anchor.objectB = null;
        cube.transform.position = new Vector3(2, 0.5f, 4);
        Host.Frame();

        Near(new Vector3(5, 0.5f, 0), anchor.transform.position);
    }

    [Fact]
    public void TheCountdownTicksJumpsToFiveAndLoadsSceneOne()
    {
        // Expected readouts: "01:00", then 00:59 down to 00:46 (Range(46, 14) reversed), then
        // 00:05 down to 00:01, twenty strings in all.
        Assert.Equal(new[] { "01:00" }.Concat(Enumerable.Range(46, 14).Reverse().Concat(Enumerable.Range(1, 5).Reverse()).Select(s => "00:" + s.ToString("d2"))), Program.CountDown());
        Assert.Equal("light switch on Watches", AudioSource.played[0]);
        Assert.Equal(19, AudioSource.played.Skip(1).Count(p => p.StartsWith("tick ") && p.EndsWith(" on Watches")));
        Assert.Equal(20, AudioSource.played.Count);
        Assert.Equal(new[] { 1 }, SceneManager.loaded);
    }

    [Fact]
    public void TheMusicBoxDoesNotInterruptStopsAndPlaysFromANewSource()
    {
        MusicBox box = Global.MusicBox;
        box.PlayAudio(box.Watches, AudioType.Tick);
        // The full clip must not replace the tick that is still playing; the final check shows
        // this call was not recorded in played either.
        box.PlayAudioFull(box.Watches, AudioType.LightSwitch);
        Assert.StartsWith("tick ", box.Watches.clip.name);

        box.StopAudio(box.Watches);
        Assert.False(box.Watches.isPlaying);
        box.PlayAudioFull(box.Watches, AudioType.LightSwitch);
        box.CreateAudio(new Vector3(3, 0, 3), AudioType.LightSwitch);

        Assert.Equal(new[] { "light switch on Watches", "light switch on Audio(Clone)" }, AudioSource.played.Skip(1));
        Near(new Vector3(3, 0, 3), Host.All<AudioSource>().Last().transform.position);
    }

    /// <summary>
    /// Vertical stays at 1 afterwards; after 300 frames the loop gives up, leaving the caller's
    /// asserts to catch a condition that never came true.
    /// </summary>
    void RollUntil(System.Func<bool> done)
    {
        Input.axes["Vertical"] = 1;
        for (int i = 0; i < 300 && !done(); i++)
        {
            Host.Frame();
        }
    }

    ConnectingBody Pickup(string name) => Host.All<ConnectingBody>().Single(b => b.name == name);

    [Fact]
    public void RollingThroughTaggedBodiesChainsThemWithStretchedLinks()
    {
        ConnectingBody first = Pickup("Pickup 1"), second = Pickup("Pickup 2");
        // Rolling forward reaches the first pickup, which is then linked to the cube one unit
        // behind it.
        RollUntil(() => first.GetComponent<SpringJoint>().connectedBody != null);

        Assert.Same(cube.GetComponent<Rigidbody>(), first.GetComponent<SpringJoint>().connectedBody);
        Near(cube.transform.position + Vector3.back, first.transform.position);
        Assert.False(first.GetComponent<Collider>().isTrigger);
        Assert.Equal("Untagged", first.tag);
        Assert.True(first.GetComponent<Rigidbody>().isKinematic);
        Host.Frame(3);
        Assert.False(first.GetComponent<Rigidbody>().isKinematic);
        // Single also proves there is exactly one link renderer; it sits midway between the
        // connection point and the cube, stretched along z to their distance.
        Transform link = Host.All<Renderer>().Single().transform, point = first.GetComponent<Connector>().ConnectionTransform;
        Near((point.position + cube.transform.position) / 2, link.position);
        Assert.Equal(Vector3.Distance(point.position, cube.transform.position), link.localScale.z, 3);

        RollUntil(() => second.GetComponent<SpringJoint>().connectedBody != null);
        Assert.Same(first.GetComponent<Rigidbody>(), second.GetComponent<SpringJoint>().connectedBody);
        Assert.Equal(2, Host.All<Renderer>().Count);
    }

    [Fact]
    public void AnUntaggedBodyIsNotPickedUpAndALinkGoesWithItsJointsBody()
    {
        ConnectingBody first = Pickup("Pickup 1"), second = Pickup("Pickup 2");
        first.gameObject.tag = "Untagged";
        RollUntil(() => second.GetComponent<SpringJoint>().connectedBody != null);

        Assert.Null(first.GetComponent<SpringJoint>().connectedBody);
        Assert.True(first.GetComponent<Collider>().isTrigger);
        Assert.Same(cube.GetComponent<Rigidbody>(), second.GetComponent<SpringJoint>().connectedBody);

        Renderer link = Host.All<Renderer>().Single();
        second.GetComponent<SpringJoint>().connectedBody = null;
        Host.Frame();
        Assert.True(link == null);
    }

    [Fact]
    public void ThePairIsJoinedOnWakingAndAnotherByAttachNewFigure()
    {
        GameObject another = new GameObject("Another");
        another.AddComponent<Rigidbody>().isKinematic = true;
        Rigidbody holder = Host.All<Rigidbody>().Single(b => b.name == "Holder");
        Host.All<AutomaticJointConnector>()[0].AttachNewFigure(another, holder.gameObject);
        Host.Frame(5);

        foreach (string name in new[] { "Figure", "Another" })
        {
            ConfigurableJoint joint = Host.All<ConfigurableJoint>().Single(j => j.name == name);
            Assert.Same(holder, joint.connectedBody);
            Assert.Equal(2, joint.linearLimit.limit);
            Assert.Equal(ConfigurableJointMotion.Limited, joint.zMotion);
            Assert.Equal(1000, joint.zDrive.positionSpring);
            Assert.False(joint.GetComponent<Rigidbody>().isKinematic);
        }
    }

    [Fact]
    public void TheTailHoldsAtDistanceUntilPulledPastItsBreakForce()
    {
        PhysicalTail tail = Host.All<PhysicalTail>()[0];
        ConfigurableJoint joint = tail.GetComponent<ConfigurableJoint>();
        RollUntil(() => cube.transform.position.z > 2);
        Assert.True(joint != null);
        Near(new Vector3(0, 0, -1.5f), joint.connectedAnchor);

        // Rolling on, the pull grows until the joint breaks, leaving the tail 9.4 to 9.7 units
        // from the cube.
        RollUntil(() => joint == null);
        Assert.True(joint == null);
        Assert.InRange(Vector3.Distance(tail.transform.position, cube.transform.position), 9.4f, 9.7f);
    }

    [Fact]
    public void DetachingTwiceDropsTheTailOnce()
    {
        PhysicalTail tail = Host.All<PhysicalTail>()[0];
        // The second Detach must do no harm; one frame later the joint is gone.
        tail.Detach();
        tail.Detach();
        Host.Frame();

        Assert.Null(tail.GetComponent<ConfigurableJoint>());
        Assert.True(tail.GetComponent<Rigidbody>().useGravity);
    }
}
