/*
 * Base checkbox that relays its tk2dUIItem click as its own OnClick event and shows or hides a
 * tick sprite for the checked state; subclasses extend Start and HandleItemClick.
 */
using UnityEngine;

public class CheckBoxItem : MonoBehaviour {

    public event System.Action OnClick;

    [SerializeField]
    private tk2dSprite tick;

    protected bool isChecked;
    protected tk2dUIItem uiItem; 

	// Use this for initialization
	public virtual void Start () {
        uiItem = GetComponent<tk2dUIItem>();
        uiItem.OnClick += HandleItemClick;
	}

    public virtual void OnDestroy()
    {
        // uiItem stays null if the object is destroyed before Start ran, so unsubscribing is
        // skipped then.
        if (uiItem != null)
        {
            uiItem.OnClick -= HandleItemClick;
        }
    }

    public void CheckItem()
    {
        isChecked = true;
        tick.renderer.enabled = true;
    }

    public void UnCheckItem()
    {
        isChecked = false;
        tick.renderer.enabled = false;
    }

    protected virtual void HandleItemClick()
    {
        if (OnClick != null)
        {
            OnClick();
        }
    }
}
