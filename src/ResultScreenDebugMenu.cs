/*
 * Toggles the debug panel on this object, hiding the cube character while the panel shows and
 * showing it again on hide; GO lazily caches gameObject.
 */
using UnityEngine;

public class ResultScreenDebugMenu : MonoBehaviour {

    public GameObject cubeChar;
    private GameObject _GO;

    public void Show()
    {
        GO.SetActive(true);
        cubeChar.SetActive(false);
    }

    public void Hide()
    {
        GO.SetActive(false);
        cubeChar.SetActive(true);
    }

    public GameObject GO
    {
        get
        {
            if (_GO == null)
            {
                _GO = gameObject;
            }
            return _GO;
        }
    }


}
