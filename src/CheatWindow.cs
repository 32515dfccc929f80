/*
 * Shows or hides the window by toggling its GameObject, and pauses game time while it is visible;
 * the close button hides it again.
 */
using UnityEngine;

public class CheatWindow : MonoBehaviour {

    [SerializeField]
    private tk2dUIItem closeBtn; 

	// Use this for initialization
	void Start () {
        HideWindow();
        AddListeners();
	}

    void OnDestroy()
    {
        RemoveListeners();
    }

    private void AddListeners()
    {
        closeBtn.OnClick += HandleCloseClick;
    }

    private void RemoveListeners()
    {
        closeBtn.OnClick -= HandleCloseClick;
    }

    private void HandleCloseClick()
    {
        HideWindow();
    }
	
    public void ShowWindow()
    {
        gameObject.SetActive(true);
        // A time scale of zero freezes scaled time, and HeadController's pause check reads this
        // same value.
        Time.timeScale = 0f;
    }

    public void HideWindow()
    {
        gameObject.SetActive(false);
        Time.timeScale = 1f; 
    }
}
