using System.Collections.Generic;

/// <summary>
/// The main board's answer: the ids of the servos and motors on it.
/// </summary>
public class ReadMotherboardDataMsgAck
{
    public readonly List<byte> servos = new List<byte>();
    public readonly List<byte> motors = new List<byte>();
}
