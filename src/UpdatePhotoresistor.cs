/// <summary>
/// Sets the type to Photoresistor and copies the file path and version from UpdateManager, running
/// base Init only when info exists.
/// </summary>
public class UpdatePhotoresistor: UpdateSensor
{
	protected override void Init()
	{
		mSensorType = TopologyPartType.Photoresistor;
		UpdateInfo updateInfo = SingletonObject<UpdateManager>.GetInst().GetUpdateInfo(mSensorType);
		if (updateInfo != null)
		{
			mFilePath = updateInfo.FilePath;
			mVersion = updateInfo.Version;
			base.Init();
		}
	}
}
