/*
 * Keeps achievements in a ScriptableObject list and saves them as one UTF-8 XML string under a
 * single PlayerPrefs key. AchievementData wraps a single TAchievement so its typed values can be
 * read as strings. Adding, deleting, deleting all and resetting each end by calling SaveASXML,
 * which serializes a copy of the list through TAchXML and then sorts the list by key. LoadFromXML
 * writes a save first if the key is missing, then replaces the list with the deserialized entries,
 * sorted by key.
 */
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using UnityEngine;
using System.IO;
using System.Text;
using System.Linq;

/// <summary>
/// Read-only view that holds a reference to one TAchievement, so it shows later changes made to
/// that object.
/// </summary>
public class AchievementData
{
	private TAchievement m_tachievement;
	public AchievementData(TAchievement _ach)
	{
		m_tachievement = _ach;
	}

	public bool IsCompleted 
	{
		get{return m_tachievement.b_unlocked;}
	}

	public string Title
	{
		get{return m_tachievement.s_title;}
	}
	public string Description
	{
		get{return m_tachievement.s_description;}
	}

	public string IdKey
	{
		get{return m_tachievement.s_key_name;}
	}

	/// <summary>
	/// Picks the field that matches the achievement's type and formats it, so a TBOOL true gives
	/// "True". A type not listed in the switch gives an empty string.
	/// </summary>
	public string CurrentValue
	{
		get
		{
			string st_r = string.Empty;
			switch(m_tachievement.ach_type)
			{
			case TAchievement.ACHIVEMENT_TYPE.TFLOAT:
				st_r = m_tachievement.f_current.ToString();
				break;
			case TAchievement.ACHIVEMENT_TYPE.TINT:
				st_r = m_tachievement.i_current.ToString();
				break;
			case TAchievement.ACHIVEMENT_TYPE.TBOOL:
				st_r = m_tachievement.b_current.ToString();
				break;
			}
			return st_r;
		}
	}
	public string InitialValue
	{
		get
		{
			string st_r = string.Empty;
			switch(m_tachievement.ach_type)
			{
			case TAchievement.ACHIVEMENT_TYPE.TFLOAT:
				st_r = m_tachievement.f_initial.ToString();
				break;
			case TAchievement.ACHIVEMENT_TYPE.TINT:
				st_r = m_tachievement.i_initial.ToString();
				break;
			case TAchievement.ACHIVEMENT_TYPE.TBOOL:
				st_r = m_tachievement.b_initial.ToString();
				break;
			}
			return st_r;
		}
	}
	public string TargetValue
	{
		get
		{
			string st_r = string.Empty;
			switch(m_tachievement.ach_type)
			{
			case TAchievement.ACHIVEMENT_TYPE.TFLOAT:
				st_r = m_tachievement.f_target.ToString();
				break;
			case TAchievement.ACHIVEMENT_TYPE.TINT:
				st_r = m_tachievement.i_target.ToString();
				break;
			case TAchievement.ACHIVEMENT_TYPE.TBOOL:
				st_r = m_tachievement.b_target.ToString();
				break;
			}
			return st_r;
		}
	}

	public TAchievement.ACHIVEMENT_TYPE Type
	{
		get{return m_tachievement.ach_type;}
	}
}

public class _achievements_data : ScriptableObject
{
    [SerializeField]
	public List<TAchievement> list_achievements;

    public TAchXML xml_data;

    /// <summary>
    /// Rejects a key that already exists, returning false without saving. Key comparison is
    /// case-sensitive. Otherwise it appends the achievement, saves, and returns true.
    /// </summary>
    public bool AddAchievement(TAchievement _ach) 
	{
        foreach (var ach in list_achievements) 
		{
            if (ach.s_key_name == _ach.s_key_name) 
			{
                return false;
            }
        }

        list_achievements.Add(_ach);

        SaveASXML();
        return true;
    }

    public bool HayKey(string _key) 
	{
        foreach (var ach in list_achievements) 
		{
            if (ach.s_key_name == _key) 
			{
                return true;
            }
        }
        return false;
    }

	/// <summary>
	/// Returns the first entry with this key, or null when none matches.
	/// </summary>
	public TAchievement GetByKey(string _key)
	{
		foreach (var ach in list_achievements) 
		{
            if (ach.s_key_name == _key) 
			{
                return ach;
            }
        }
        return null;
	}

    /// <summary>
    /// Removes the first entry equal to _ach, then saves whether or not anything was removed.
    /// </summary>
    public void DeleteAch(TAchievement _ach) 
	{
        list_achievements.Remove(_ach);
        SaveASXML();
    }

    public void DeleteAll() 
	{
        while (list_achievements.Count > 0)
		{
            list_achievements.RemoveAt(0);
        }

        // SaveASXML writes this key again straight away, now holding an empty list.
        PlayerPrefs.DeleteKey("TAchivementsSaveData");
        SaveASXML();
    }

    public void ResetAll() 
	{
		foreach (var ach in list_achievements) 
		{
			ach.ResetToInitial();
		}

        SaveASXML();
    }

    /// <summary>
    /// Stores a shallow copy of the list as XML in memory, then writes it under the save key.
    /// </summary>
    public void SaveASXML() 
	{
		xml_data = new TAchXML();
        xml_data.xml_list = new List<TAchievement>(list_achievements);

        string resultado = null;
        MemoryStream memoryStream = new MemoryStream();
        XmlSerializer xs = new XmlSerializer(typeof(TAchXML));
        XmlTextWriter xmlTextWriter = new XmlTextWriter(memoryStream, Encoding.UTF8);

        xs.Serialize(xmlTextWriter, xml_data);

        resultado = UTF8ByteArrayToString(memoryStream.ToArray());

        PlayerPrefs.SetString("TAchivementsSaveData", resultado);

        // Sorts only after saving, so the stored order is the pre-sort order. LoadFromXML sorts on
        // read, so both paths give key order in memory.
        list_achievements = list_achievements.OrderBy(o => o.s_key_name).ToList();
    }

    /// <summary>
    /// ResetAll already saves, so a missing key is written before the read below, which then always
    /// finds a string.
    /// </summary>
    public void LoadFromXML() 
	{
        if (!PlayerPrefs.HasKey("TAchivementsSaveData")) 
		{
            ResetAll();
            SaveASXML();
        }

        string TAchivementsSaveData = PlayerPrefs.GetString("TAchivementsSaveData");
        XmlSerializer xs = new XmlSerializer(typeof(TAchXML));
        MemoryStream memoryStream = new MemoryStream(StringToUTF8ByteArray(TAchivementsSaveData));
        XmlReaderSettings readerSettings = new XmlReaderSettings();
        // With no resolver, the reader does not fetch external resources that the stored XML
        // refers to.
        readerSettings.XmlResolver = null;
        xml_data = xs.Deserialize(XmlReader.Create(memoryStream, readerSettings)) as TAchXML;

        // Replaces the list with new deserialized objects, so TAchievement references held
        // earlier, including those inside AchievementData, are no longer in the list.
        list_achievements = xml_data.xml_list.OrderBy(o => o.s_key_name).ToList();
	}

    /// <summary>
    /// These two helpers convert between the stored string and the UTF-8 bytes used by the XML
    /// streams.
    /// </summary>
    private static string UTF8ByteArrayToString(byte[] characters) 
	{
        UTF8Encoding encoding = new UTF8Encoding();
        return encoding.GetString(characters);
    }

    private static byte[] StringToUTF8ByteArray(string pXmlString) 
	{
        UTF8Encoding encoding = new UTF8Encoding();
        return encoding.GetBytes(pXmlString);
    }
}
