/*
 * Holds three popup buttons that share one label setter and one click-action setter; Show
 * activates the object, shows each UIHider and makes all three buttons interactable again, undoing
 * DisableButtons.
 */
using UnityEngine;
using UnityEngine.Events;
using DG.Tweening;

public class ThreeButtonHolder : MonoBehaviour
{
    public UIButton okButton;
    public UIButton cancelButton;
    public UIButton thirdButton;
    [Space]
    public UIHider[] buttons;

    public void SetButtonTexts(string okText, string cancelText, string thirdButtonText)
    {
        okButton.SetLabel(okText);
        cancelButton.SetLabel(cancelText);
        thirdButton.SetLabel(thirdButtonText);
    }

    public void SetButtonActions(UnityAction okAction, UnityAction cancelAction, UnityAction thirdButtonAction)
    {
        okButton.SetClickAction(okAction);
        cancelButton.SetClickAction(cancelAction);
        thirdButton.SetClickAction(thirdButtonAction);
    }

    public void DisableButtons()
    {
        okButton.interactable = false;
        cancelButton.interactable = false;
        thirdButton.interactable = false;
    }

    public void Show()
    {
        gameObject.SetActive(true);

        foreach (UIHider button in buttons)
        {
            button.Show();
        }

        okButton.interactable = true;
        cancelButton.interactable = true;
        thirdButton.interactable = true;
    }

    /// <summary>
    /// Only the hiders are told to hide, with time passed through (default -1); the object stays
    /// active and interactability is unchanged.
    /// </summary>
    public void Hide(float time = -1)
    {
        foreach (UIHider button in buttons)
        {
            button.Hide(time);
        }
    }
}
