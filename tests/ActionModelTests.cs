/*
 * Drives the action scene's model view by firing events on EventMgr.Inst, then reads servo angles
 * and part positions back from that view. The constructor reopens Program and ActionScene before
 * each test, and every test expects servos 1 and 2 to start at 90 and 120. Frames.Run advances
 * time so that timed actions can tween.
 */
using Game.Event;
using Model;
using UnityEngine;
using Xunit;

/// <summary>The action model through the example's action scene on the sample robot.</summary>
public class ActionModelTests
{
    readonly ModelView view;

    public ActionModelTests()
    {
        Program.Open();
        ActionScene.Open();
        view = ActionModelManager.Inst.CurView;
    }

    float Angle(int id) => view.GetServoView(id).CurAngle;

    /// <summary>
    /// Builds an action that moves one servo, with time going into sportTime, and broadcasts it
    /// under the given event id, so the control path and the read-back path are fed the same way.
    /// </summary>
    static void Send(EventID id, int time, byte servo, short angle)
    {
        Action action = new Action { sportTime = time };
        action.rotas[servo] = angle;
        EventMgr.Inst.Trigger(id, new EventArg(action));
    }

    [Fact]
    public void ActionsTweenServosOverTheirTime()
    {
        Assert.Equal(90f, Angle(1));
        Assert.Equal(120f, Angle(2));
        Send(EventID.Ctrl_Robot_Action, 1000, 1, 190);
        Frames.Run(10, 0.05f);
        // Ten frames of 0.05 are treated here as half of the time 1000, so the expected angle is
        // the midpoint of 90 and 190, which is 140, checked to one decimal.
        Assert.Equal(140f, Angle(1), 1);
        Frames.Run(30, 0.05f);
        Assert.Equal(190f, Angle(1));

        // A read-back acknowledgement also moves a servo: three frames of 0.05 outlast its time of
        // 100, so servo 2 ends at 60.
        Send(EventID.Read_Back_Msg_Ack_Success, 100, 2, 60);
        Frames.Run(3, 0.05f);
        Assert.Equal(60f, Angle(2));
    }

    [Fact]
    public void AdjustSetsOneServoAtOnceWithinItsRange()
    {
        // Adjust applies without any frames and clamps to 0..240, so 300 becomes 240 and -5
        // becomes 0; the unknown servo 9 must log no error.
        EventMgr.Inst.Trigger(EventID.Adjust_Angle_For_UI, new EventArg(1, 300));
        Assert.Equal(240f, Angle(1));
        EventMgr.Inst.Trigger(EventID.Adjust_Angle_For_UI, new EventArg(2, -5));
        Assert.Equal(0f, Angle(2));
        EventMgr.Inst.Trigger(EventID.Adjust_Angle_For_UI, new EventArg(9, 10));
        Assert.Empty(Program.Errors);
    }

    [Fact]
    public void HiddenModelIgnoresEventsAndResetRestoresAngles()
    {
        // While the model is hidden, the adjust must leave servo 1 at 90. After ShowModel, Reset
        // must undo both the adjust and the half-run action and put the view back at local
        // position (0, -1, 0).
        ActionModelManager.Inst.HideModel();
        EventMgr.Inst.Trigger(EventID.Adjust_Angle_For_UI, new EventArg(1, 10));
        Assert.Equal(90f, Angle(1));
        ActionModelManager.Inst.ShowModel();
        EventMgr.Inst.Trigger(EventID.Adjust_Angle_For_UI, new EventArg(1, 10));
        Send(EventID.Ctrl_Robot_Action, 1000, 2, 0);
        Frames.Run(2);
        ActionModelManager.Inst.Reset();
        Frames.Run(30);
        Assert.Equal(90f, Angle(1));
        Assert.Equal(120f, Angle(2));
        Assert.Equal(new Vector3(0, -1, 0), view.transform.localPosition);
    }

    /// <summary>
    /// Compares to three decimals, because positions reached through rotation carry float error.
    /// </summary>
    static void Near(Vector3 expected, Vector3 actual)
    {
        Assert.Equal(expected.x, actual.x, 3);
        Assert.Equal(expected.y, actual.y, 3);
        Assert.Equal(expected.z, actual.z, 3);
    }

    [Fact]
    public void PartsHangOnTheirParentsAndFollowTheServo()
    {
        Transform arm = view.GetPartTrans("arm_1");
        Assert.Equal("DP", arm.parent.name);
        Assert.Equal(view.GetPartTrans("brick_1"), view.GetPartTrans("brick_2").parent);
        Vector3 start = arm.position;
        Near(new Vector3(0, -1, -6), start);
        // Moving servo 2 leaves arm_1 in place, while servo 1 at 180 swings it from (0, -1, -6) to
        // (-2, -1, -4), so the arm follows servo 1 only.
        EventMgr.Inst.Trigger(EventID.Adjust_Angle_For_UI, new EventArg(2, 0));
        Assert.Equal(start, arm.position);
        EventMgr.Inst.Trigger(EventID.Adjust_Angle_For_UI, new EventArg(1, 180));
        Near(new Vector3(-2, -1, -4), arm.position);
    }
}
