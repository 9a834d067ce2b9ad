/// <summary>
/// Plain data holders for activity and achievement entries. Each constructor zeroes its int fields,
/// and Achieves also sets scriptName to an empty string rather than leaving it null.
/// </summary>
public class Actives
{
	public int type;
	public int index;
	public int srtingID;

	public Actives()
	{
		type = 0;
		index = 0;
		srtingID = 0;
	}
}

public class Achieves
{	
	public int type;
	public int idx;
	public int nReward;
	public int isSpecialDsp;
	public int scriptIdx;
	public int headID;

	public string scriptName;

	public Achieves()
	{
		headID = 0;
		type = 0;
		idx = 0;
		nReward = 0;
		isSpecialDsp = 0;
		scriptIdx = 0;
		scriptName = string.Empty;
	}
}

public class AchieveParams
{
	public int type;
	public int index;
	public int idx;
	public int scriptParams;

	public AchieveParams()
	{
		type = 0;
		index = 0;
		idx = 0;
		scriptParams = 0;
	}
}
