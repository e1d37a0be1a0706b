/// <summary>
/// A firmware update: Init, run by the constructor, reads the file at mFilePath when there is one.
/// </summary>
public class UpdateBase
{
    protected string mFilePath;
    protected string mVersion;
    protected byte[] mFileData;

    public UpdateBase()
    {
        Init();
    }

    protected virtual void Init()
    {
        if (System.IO.File.Exists(mFilePath))
        {
            mFileData = System.IO.File.ReadAllBytes(mFilePath);
        }
    }
}
