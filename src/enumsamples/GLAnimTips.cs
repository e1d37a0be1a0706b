namespace enumsamples
{
    /// <summary>
    /// Tips that build steps name; each has a text in the language file.
    /// </summary>
    public enum GLAnimTips
    {
        CableTips,
        ServoZeroTips,
        FinishTips,
    }
}
