/// <summary>
/// One achievement as the asset's list and the saved XML hold it. Only the values of ach_type's
/// kind are used.
/// </summary>
[System.Serializable]
public class TAchievement
{
	public enum ACHIVEMENT_TYPE { TFLOAT, TINT, TBOOL }

	public string s_key_name;
	public string s_title;
	public string s_description;
	public bool b_unlocked;
	public ACHIVEMENT_TYPE ach_type;

	public float f_initial;
	public float f_current;
	public float f_target;

	public int i_initial;
	public int i_current;
	public int i_target;

	public bool b_initial;
	public bool b_current;
	public bool b_target;

	public void ResetToInitial()
	{
		f_current = f_initial;
		i_current = i_initial;
		b_current = b_initial;
		b_unlocked = false;
	}
}
