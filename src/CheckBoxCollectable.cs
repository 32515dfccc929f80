/*
 * A checkbox labelled with its collectable type's enum name; on click it raises the base OnClick
 * event and broadcasts that type as collected.
 */
using UnityEngine;

public class CheckBoxCollectable : CheckBoxItem {

    [SerializeField]
    private eCollectableType collectableType; 

    private tk2dTextMesh itemTitle; 

	// Use this for initialization
	public override void Start () {
        // base.Start must run first, since it subscribes HandleItemClick to the UI item's click.
        base.Start();
        itemTitle = GetComponentInChildren<tk2dTextMesh>();
        itemTitle.text = collectableType.ToString();
	}

    protected override void HandleItemClick()
    {
        base.HandleItemClick();
        Debug.Log("CheckBoxCollectable::HandleItemClick");

        // Flag item as collected
        Messenger<eCollectableType>.Broadcast(Events.SCHOOL_COLLECTABLE_COLLECTED, collectableType);
    }
}
