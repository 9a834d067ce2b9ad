/// <summary>
/// Holds one skill's id, level, cooldown and last-use time, all zeroed on construction.
/// </summary>
public class SkillInfo {
    public int SkillID;
    public int SkillLv;
    public int SkillCoolDownTime;
    public ulong SkillLastTime;

    public SkillInfo(){
		SkillID = 0;
		SkillLv = 0;
		SkillCoolDownTime = 0;
		SkillLastTime = 0;
	 }
}
