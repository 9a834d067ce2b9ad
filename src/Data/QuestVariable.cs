/// <summary>
/// One target of an accepted quest: m_strVarDesc is the string id of its text, the values count
/// towards m_nFinalValue (0: no count).
/// </summary>
public class QuestVariable
{
    public string m_strVarDesc = string.Empty;
    public int m_nCurrentValue;
    public int m_nFinalValue;
}
