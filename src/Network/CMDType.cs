/// <summary>
/// The two command kinds: Login is the handshake with the login and game servers before entering
/// the game, LocalClient the logic messages handed to NetManager.OnLogicToClient.
/// </summary>
public enum CMDType
{
    Login = 1,
    LocalClient = 2,
}
