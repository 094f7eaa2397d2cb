using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A label that shows the localized text of its key.
/// </summary>
public class LocalizedText : MonoBehaviour
{
	public Text textComponent;
	public string key = string.Empty;

	void Start()
	{
		if (key != string.Empty)
		{
			UpdateLabel(key);
		}
	}

	/// <summary>
	/// warnIfMissing is false where ready text may come instead of a key.
	/// </summary>
	public void UpdateLabel(string newKey, bool warnIfMissing = true)
	{
		key = newKey;
		if (warnIfMissing && !Localization.HasKey(newKey))
		{
			Debug.LogWarning("No localized string for " + newKey);
		}
		textComponent.text = Localization.GetLocalizedString(newKey);
	}
}
