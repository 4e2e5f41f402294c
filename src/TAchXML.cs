using System.Collections.Generic;

/// <summary>
/// Root of the achievements' saved XML.
/// </summary>
public class TAchXML
{
	public List<TAchievement> xml_list;
}
