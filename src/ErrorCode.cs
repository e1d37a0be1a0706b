/// <summary>
/// Result codes: Result_OK is 0, and each later member counts up by one.
/// </summary>
public enum ErrorCode
{
    Result_OK = 0,
    Result_Motor_Num_Inconsistent,
    Result_Motor_ID_Inconsistent,
}
