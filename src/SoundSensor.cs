/// <summary>
/// Adds no members and forwards its ID list to ReadSensorDataBase.
/// </summary>
public class SoundSensor: ReadSensorDataBase
{
	public SoundSensor(System.Collections.Generic.List<byte> ids) : base(ids)
	{
	}
}
