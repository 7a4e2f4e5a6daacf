/*
 * Exercises the Spine example components by setting input and clock state directly, then sending
 * Unity messages such as OnValidate, Start, Update and LateUpdate to their game objects. The tests
 * cover how Spineboy's model turns axis and button input into body state, facing, shots and jumps,
 * how the constrained camera moves toward its target within bounds, and how the crosshair bone
 * tracks the mouse and mirrors when the skeleton flips.
 */
using Spine.Unity;
using Spine.Unity.Examples;
using UnityEngine;
using Xunit;

public class SpineTests
{
    /// <summary>
    /// Sets Time.time before the Update so that code timed against it sees this frame's time.
    /// </summary>
    static void Frame(Component component, float time)
    {
        Time.time = time;
        component.gameObject.SendMessage("Update");
    }

    [Fact]
    public void InputMovesShootsAtTheModelsRateAndJumpsOncePerPress()
    {
        Host.NewRun();
        var model = new GameObject("Spineboy").AddComponent<SpineboyBeginnerModel>();
        model.gameObject.AddComponent<SpineboyBeginnerInput>();
        model.gameObject.SendMessage("OnValidate");
        model.shootInterval = 0.25f;

        Input.axes["Horizontal"] = -1;
        Frame(model, 0.1f);
        Assert.Equal(SpineboyBodyState.Running, model.state);
        Assert.True(model.facingLeft);
        Input.axes["Horizontal"] = 0;
        Input.buttonsHeld.Add("Fire1");
        // With the axis back at 0 the model goes idle but keeps facing left, and frames every 0.1s
        // from 0.2 to 0.6 with Fire1 held leave room for exactly two shots at a 0.25s interval.
        for (int frame = 2; frame <= 6; frame++)
            Frame(model, frame * 0.1f);
        Assert.Equal(SpineboyBodyState.Idle, model.state);
        Assert.True(model.facingLeft);
        Assert.Equal(2, model.shotsFired);

        Host.Press("Jump", model);
        Assert.Equal(SpineboyBodyState.Jumping, model.state);
        // Jump stays held through a frame past the jump's duration, and the model lands in Idle
        // rather than jumping again, because a held button is not a new press.
        Input.buttonsHeld.Add("Jump");
        Frame(model, 0.7f + model.jumpDuration);
        Assert.Equal(SpineboyBodyState.Idle, model.state);
    }

    [Fact]
    public void CameraClosesItsShareOfTheGapWithinItsBounds()
    {
        Host.NewRun();
        var follow = new GameObject("Camera").AddComponent<ConstrainedCamera>();
        follow.target = new GameObject("Target").transform;
        follow.target.position = new Vector3(10, -10, 0);
        follow.offset = new Vector3(0, 1, -10);
        follow.min = new Vector3(-4, -2, -20);
        follow.max = new Vector3(4, 2, 0);
        Time.deltaTime = 0.1f;
        // The goal is the target plus the offset, (10,-9,-10), clamped into min and max to give
        // (4,-2,-10); starting at the origin, the camera covers half that gap in this 0.1s frame
        // and ends at (2,-1,-5).
        follow.gameObject.SendMessage("LateUpdate");
        Assert.Equal(new Vector3(2, -1, -5), follow.transform.position);
    }

    [Fact]
    public void CrosshairBoneFollowsTheMouseMirroredWhenFlipped()
    {
        Host.NewRun();
        var skeleton = new GameObject("Spineboy").AddComponent<SkeletonAnimation>();
        skeleton.transform.position = new Vector3(1, 1, 0);
        var crosshair = skeleton.gameObject.AddComponent<SpineboyTargetController>();
        crosshair.boneName = "crosshair";
        crosshair.camera = new GameObject("Camera").AddComponent<Camera>();
        crosshair.camera.transform.position = new Vector3(-2, 0, -10);
        skeleton.gameObject.SendMessage("OnValidate");
        skeleton.gameObject.SendMessage("Start");
        // The mouse is set before Update because the controller places the bone there, and for
        // these positions the bone ends at (3,3).
        Input.mousePosition = new Vector3(6, 4, 10);
        skeleton.gameObject.SendMessage("Update");
        var bone = skeleton.Skeleton.FindBone("crosshair");
        Assert.Equal((3f, 3f), (bone.X, bone.Y));
        // Flipping the skeleton's X negates only the bone's X, from 3 to -3, while Y stays at 3.
        skeleton.Skeleton.FlipX = true;
        skeleton.gameObject.SendMessage("Update");
        Assert.Equal((-3f, 3f), (bone.X, bone.Y));
    }
}
