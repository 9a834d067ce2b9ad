/// <summary>
/// State of the platform SDK's initialisation (SDKManager.sdkstate).
/// </summary>
public enum SDK_STATE
{
    NoInit,
    Initing,
    InitSucceed,
    InitFail,
}

/// <summary>
/// Messages the game sends to the platform SDK (SDKManager.UnityToAndroid).
/// </summary>
public enum U2SMESSAGE
{
    initSDK,
    kakao_popView,
    kakao_popNotice,
    kakao_friendslist,
    login,
}

namespace SDK
{
}
