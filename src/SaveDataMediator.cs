using UnityEngine;

/// <summary>
/// Reads the save data of the slot in use.
/// </summary>
public class SaveDataMediator : MonoBehaviour
{
	public static SaveDataMediator Instance
	{
		get { return instance_; }
	}
	
	public int CurrentSlot = 0;
	
	static SaveDataMediator instance_ = null;
	
	void Awake()
	{
		instance_ = this;
	}
	
	/// <summary>
	/// The mystery last selected in this slot, zero based; 0 when none was saved.
	/// </summary>
	public int getCurrentSelectMysteryID()
	{
		int id = 0;
		int.TryParse( PlayerPrefs.GetString( SaveDataStrings.getSelectMysteryIDString( CurrentSlot)), out id);
		return id;
	}
	
	public MysteryEnvData getCurrentMysteryEnvData()
	{
		MysteryEnvData data = new MysteryEnvData();
		data.load( CurrentSlot, getCurrentSelectMysteryID());
		return data;
	}
}

/// <summary>
/// The state of one mystery in one slot, saved under MysteryEnvDataPrefixName.
/// </summary>
public class MysteryEnvData
{
	public bool IsArriveQuestion = false;
	
	public void load( int slot, int mysteryID)
	{
		string key = SaveDataStrings.MysteryEnvDataPrefixName + slot.ToString( "D3") + "_" + mysteryID.ToString( "D3");
		IsArriveQuestion = PlayerPrefs.GetString( key) == "1";
	}
}
