/// <summary>
/// Playback error codes. MovieException keeps one bit per value (1 << value), so values stay below
/// 31. EI_NOERROR is 0: GetLastError() == 0 means no error, and it is the default. ERROR_NONE is
/// the same "no error" value, so a handler that tests for ERROR_NONE sees ResetErrorMode's
/// EI_NOERROR as the end of the error.
/// </summary>
public enum ErrorInfo
{
    EI_NOERROR = 0,
    ERROR_NONE = EI_NOERROR,
    EI_URLEMPTY = 1,
    EI_URLERROR = 2,
    EI_DESTROY = 3,
}
