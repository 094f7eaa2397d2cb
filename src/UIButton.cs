using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// A button with a localized label. A disabled button takes no clicks and shows greyed out.
/// </summary>
public class UIButton : MonoBehaviour
{
	public Button button;
	public LocalizedText label;
	public Graphic graphic;

	private bool disabled;

	public RectTransform rectTransform
	{
		get { return transform as RectTransform; }
	}

	public bool interactable
	{
		get { return button.interactable; }
		set { button.interactable = value && !disabled; }
	}

	public bool Disabled
	{
		get { return disabled; }
		set
		{
			disabled = value;
			button.interactable = !value;
			if (graphic != null)
			{
				graphic.color = value ? Color.grey : Color.white;
			}
		}
	}

	public void SetClickAction(UnityAction action)
	{
		button.onClick.RemoveAllListeners();
		button.onClick.AddListener(action);
	}

	public void SetLabel(string text)
	{
		label.UpdateLabel(text, false);
	}
}
