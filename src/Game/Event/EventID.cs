/*
 * Events that EventMgr handlers register for and that Trigger sends.
 */
namespace Game.Event
{
    public enum EventID
    {
        GuideShutdown,
        Ctrl_Robot_Action,
        Adjust_Angle_For_UI,
        Read_Back_Msg_Ack_Success,
    }
}
