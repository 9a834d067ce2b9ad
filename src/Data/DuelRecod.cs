using ProtoBuf;

/// <summary>
/// 战绩: one past duel, the opponent's name and the result (0 lost, else won).
/// </summary>
[ProtoContract]
public class DuelRecod
{
    [ProtoMember(1)] public string strName;
    [ProtoMember(2)] public byte ucResult;
}
