/// <summary>
/// Error codes of an account operation reply; RQ_TOKEN_SAVEFAIL means the token was not saved.
/// </summary>
public enum OperatingErrorCode
{
    RQ_OK = 0,
    RQ_TOKEN_SAVEFAIL = 1,
}
