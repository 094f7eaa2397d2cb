/*
 * Clicks a Button whenever the escape event fires, and listens for that event only while enabled.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public class BackEventTrigger : MonoBehaviour 
{
	public Button button;

	void Start()
	{
		// Uses a Button on the same object if none is assigned; with none at all, the component
		// disables itself.
		if(button == null)
		{
			button = GetComponent<Button>();
		}
		
		if(button == null)
		{
			Debug.LogWarning("No button component found", this);
			enabled = false;
			return;
		}
	}

	void OnEnable()
	{
		GameEvents.escapePressedEvent += GoBack;
	}

	void OnDisable()
	{
		GameEvents.escapePressedEvent -= GoBack;
	}

	private void GoBack()
	{
		if(button.onClick != null)
		{
			button.onClick.Invoke();
		}
	}
}
