/// <summary>
/// Adds no members and passes its ID list on to ReadSensorDataBase.
/// </summary>
public class HumitureSensor: ReadSensorDataBase
{
	public HumitureSensor(System.Collections.Generic.List<byte> ids) : base(ids)
	{
	}
}
