/// <summary>
/// GA 이벤트 액션
/// </summary>
public enum GAActionCodes
{
    MainStart,
    LevelUp,
    Reward,
    Ad_Normal_Start,
    Ad_Normal_Completed,
    Ad_Special_Start,
    Ad_Special_Completed,
    IAP_Try,
    IAP_Fail_NotFound,
    IAP_Fail_NotInitialized,
    IAP_Exception,
    IAP_WrongTry,
    IAP_RemoteValidationFailed,
    IAP_RemoteValidationNotValidated,
    IAP_Fail_Unrecognized,
    IAP_Fail,
    IAP_Success
}
