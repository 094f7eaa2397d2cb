using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Debug label listing the input blockers in force, each with its message.
/// </summary>
public class ActiveBlockersLabel : MonoBehaviour
{
	public Text label;

	public void UpdateLabel(Hashtable blockers)
	{
		string text = "Blockers: " + blockers.Count;
		foreach (DictionaryEntry blocker in blockers)
		{
			text += "\n" + blocker.Key + " : " + blocker.Value;
		}
		label.text = text;
	}

	public void ToggleVisibility()
	{
		gameObject.SetActive(!gameObject.activeSelf);
		if (gameObject.activeSelf)
		{
			Debug.Log(label.text);
		}
	}
}
