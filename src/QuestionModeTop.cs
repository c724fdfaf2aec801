/*
 * Keeps the last awakened question top screen in a static instance and reports whether its card
 * log is active and whether the log's scroll list is active too; hiding toggles the card icons.
 */
using UnityEngine;

/// <summary>
/// The question mode's top screen, with its card log.
/// </summary>
public class QuestionModeTop : MonoBehaviour
{
	public static QuestionModeTop instance
	{
		get { return instance_; }
	}
	
	public GameObject CardLog = null;
	public GameObject ScrollList = null;
	public GameObject CardIcons = null;
	
	static QuestionModeTop instance_ = null;
	
	void Awake()
	{
		instance_ = this;
	}
	
	public bool isCardLogShowScrollList()
	{
		// The null checks make a screen with no card log or no list report false rather than
		// throw.
		return isShowingSLCardLog() && ScrollList != null && ScrollList.active;
	}
	
	public bool isShowingSLCardLog()
	{
		return CardLog != null && CardLog.active;
	}
	
	public void hiddenCardLog( bool bHidden)
	{
		if( CardIcons != null)
		{
			CardIcons.SetActiveRecursively( !bHidden);
		}
	}
}
