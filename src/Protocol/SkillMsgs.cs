using ProtoBuf;

/// <summary>
/// Skill family (CMDLocalClientParam.ns_skill_used, NetManager.OnSkillUseMSG).
/// </summary>
public enum SkillMsg
{
    MSGS2C_SKILL_LEARN = 1,
}

/// <summary>
/// The family header: any member's body read as this gives its msgtype.
/// </summary>
[ProtoContract]
[Cmd(CMDType.LocalClient, (int)CMDLocalClientParam.ns_skill_used)]
public class MSGS2C_SKILL
{
    [ProtoMember(1)] public byte msgtype;
}

/// <summary>
/// The main player learned the skill nSkillID (Skill.xml).
/// </summary>
[ProtoContract]
[Cmd(CMDType.LocalClient, (int)CMDLocalClientParam.ns_skill_used)]
public class MSGS2C_SKILL_LEARN
{
    [ProtoMember(1)] public byte msgtype = (byte)SkillMsg.MSGS2C_SKILL_LEARN;
    [ProtoMember(2)] public int nSkillID;
}
