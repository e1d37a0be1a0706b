public class RobotMgr
{
    /// <summary>
    /// The text shown for the part of a step: its translation, or the part's own name.
    /// </summary>
    public static string GoType(string partType)
    {
        if (string.IsNullOrEmpty(partType))
        {
            return string.Empty;
        }
        return LauguageTool.GetIns().GetText(partType) ?? partType;
    }
}
