/// <summary>
/// Sets the type to Ultrasonic and copies the file path and version from UpdateManager, and base
/// Init runs only when info exists.
/// </summary>
public class UpdateUltrasonic: UpdateSensor
{
	protected override void Init()
	{
		mSensorType = TopologyPartType.Ultrasonic;
		UpdateInfo updateInfo = SingletonObject<UpdateManager>.GetInst().GetUpdateInfo(mSensorType);
		if (updateInfo != null)
		{
			mFilePath = updateInfo.FilePath;
			mVersion = updateInfo.Version;
			base.Init();
		}
	}
}
