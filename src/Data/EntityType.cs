/// <summary>
/// The kind of entity a name is shown for (Player.UpdateNameColor).
/// </summary>
public enum EntityType
{
    EntityType_Player = 1,
    EntityType_Team,
}
