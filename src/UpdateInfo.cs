/// <summary>
/// Holds a part type fixed at construction, plus a version and file path that stay null until Init
/// sets them.
/// </summary>
public class UpdateInfo
{
	public TopologyPartType PartType { get; private set; }

	public string Version { get; private set; }

	public string FilePath { get; private set; }

	public UpdateInfo(TopologyPartType type)
	{
		PartType = type;
	}

	public void Init(string version, string filePath)
	{
		Version = version;
		FilePath = filePath;
	}
}
