/// <summary>
/// Effects the server asks the main player to play (MSGS2C_PLAYAEFFECT.nAEid).
/// </summary>
public enum AEffect
{
    dSCQF = 1,
}
