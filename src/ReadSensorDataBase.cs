using System.Collections.Generic;

/// <summary>
/// Reads the data of the sensors with these ids.
/// </summary>
public class ReadSensorDataBase
{
    public readonly List<byte> ids;

    public ReadSensorDataBase(List<byte> ids)
    {
        this.ids = ids;
    }
}
