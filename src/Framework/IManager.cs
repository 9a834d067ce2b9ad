/// <summary>
/// Marks the game's managers (NetManager, DataManager, UIManager, ...).
/// </summary>
public interface IManager
{
}
