/// <summary>
/// The reward tables of the exercise window: achievements (AchievementSet.xml) and daily
/// vitality goals (VitalitySet.xml).
/// </summary>
public class ActiveReward
{
    public AchievementSet achievementSet;
    public VitalitySet vitalitySet;
}
