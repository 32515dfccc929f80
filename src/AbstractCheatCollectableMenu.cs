/*
 * Holds inspector settings for a cheat menu of collectable checkboxes, namely item type, checkbox
 * prefab and title text, and runs the checkbox setup step from Start.
 */
using UnityEngine;

public class AbstractCheatCollectableMenu : MonoBehaviour
{
    [SerializeField]
    private eCollectableItemType itemType; 

    [SerializeField]
    private GameObject checkboxPrefab; 
    [SerializeField]
    private tk2dTextMesh title; 

    private CheckBoxCollectable[] checkboxItems;

	// Use this for initialization
	void Start () {
        SetupCheckBoxItems(); 
	}

    private void SetupCheckBoxItems()
    {
        
    }
}
