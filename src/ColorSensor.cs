/// <summary>
/// Adds no members and passes its ID list straight to ReadSensorDataBase.
/// </summary>
public class ColorSensor: ReadSensorDataBase
{
	public ColorSensor(System.Collections.Generic.List<byte> ids) : base(ids)
	{
	}
}
