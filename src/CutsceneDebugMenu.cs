/*
 * Fills a debug panel with one button for each child of the "[_Cutscenes]" object that has a
 * CutsceneSequence, using the panel's first child button as a template. It then sizes the layout
 * to fit the buttons. Clicking a button queues the sequence whose name matches the button label
 * with playImmediately set, then hides the panel.
 */
using UnityEngine;

public class CutsceneDebugMenu : MonoBehaviour {

	public CutsceneController cutsceneController;

	public GameObject debugPanel;

	void Awake() {
		cutsceneController = (CutsceneController)FindObjectOfType(typeof(CutsceneController));

		GameObject button = transform.GetChild(0).gameObject;

		float height = 0f;
		bool first = true;
		foreach (Transform cutscene in GameObject.Find("[_Cutscenes]").transform) {
			if (cutscene.GetComponent <CutsceneSequence>() != null) {
				// The first match reuses the template itself and later matches get clones, so no
				// spare unlabelled button is left.
				GameObject newButton = first ? button : (GameObject)Instantiate(button);
				first = false;
				newButton.transform.Find("Label").GetComponent<tk2dTextMesh>().text = cutscene.name;
				newButton.transform.parent = button.transform.parent;
				newButton.transform.localPosition = Vector3.zero;
				newButton.transform.localRotation = Quaternion.identity;
				GetComponent<tk2dUILayoutContainerSizer>().AddLayout(newButton.GetComponent<tk2dUILayout>(), new tk2dUILayoutItem());
				newButton.GetComponent<tk2dUIItem>().OnClickUIItem += OnClick;
				// The sum of the button collider heights sets how tall the layout bounds must be.
				height += newButton.GetComponent<BoxCollider>().size.y;
			}
		}

		Vector3 min = GetComponent<tk2dUILayoutContainerSizer>().GetMinBounds();
		Vector3 max = GetComponent<tk2dUILayoutContainerSizer>().GetMaxBounds();
		// Bounds run from y = -150 upward by the total height. For example, three buttons 40 high
		// give -150 to -30.
		GetComponent<tk2dUILayoutContainerSizer>().SetBounds(new Vector3(min.x, -150, 0), new Vector3(max.x, -150 + height, 0));
		GetComponent<tk2dUILayoutContainerSizer>().Refresh();
	}

	void OnClick(tk2dUIItem item) {
		// The label text is looked up as a direct child name under the controller's transform, so
		// each listed sequence needs a child of that name there.
		cutsceneController.QueueCutscene(cutsceneController.transform.Find(item.transform.Find("Label").GetComponent<tk2dTextMesh>().text).GetComponent<CutsceneSequence>(), true);
		debugPanel.SetActive(false);
	}

	void Update() {

	}

	public void OnCloseClicked() {
		debugPanel.SetActive(false);
	}
}
