using proto_structs;

/// <summary>
/// One title row of the appoint dialog: the title and how many members hold it now.
/// </summary>
public class AllianceTitleItemInfo
{
	public AllianceTitle allianceTitle;
	public uint count;

	public AllianceTitleItemInfo(AllianceTitle title, uint count)
	{
		this.allianceTitle = title;
		this.count = count;
	}
}
