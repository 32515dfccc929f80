/*
 * Builds a grid of up to twelve buttons, one for each entry in sceneNames, filling columns of
 * three from top to bottom; each button is labelled and set to load its scene. Start and every
 * Update then rewrite the labels from sceneNames.
 */
using UnityEngine;
using System.Collections.Generic;

public class BasicViewUIController : MonoBehaviour
{
	[SerializeField]
	GameObject btnPrefab;
	[SerializeField]
	Transform btnParent;
	[SerializeField]
	string[] sceneNames;

	List<tk2dTextMesh> btnNames;
	bool isNamesFixed;

	void Awake()
	{
		CreateButtons();
	}

	void Start()
	{
		FixNames();
	}

	void CreateButtons()
	{
		btnNames = new List<tk2dTextMesh>();

		int currentScene = 0;
		// Positions step 2 units, so scene 4 (j=1, i=1) lands at (2, -2).
		for (int j = 0; j < 4; j++)
			for (int i = 0; i < 3; i++)
				if (currentScene < sceneNames.Length)
				{
				GameObject newBtn = Instantiate(btnPrefab) as GameObject;
				tk2dSlicedSprite sprite = newBtn.transform.Find("ButtonGraphic").GetComponent<tk2dSlicedSprite>();
				sprite.MakePixelPerfect();
				newBtn.transform.parent = btnParent;
				newBtn.transform.localPosition = new Vector3(j * 2, i * -2, 1);

				tk2dTextMesh textMesh = sprite.transform.Find("Text").GetComponent<tk2dTextMesh>();
				textMesh.Commit();
				textMesh.text = sceneNames[currentScene];
				textMesh.Commit();

				// Kept so FixNames can rewrite each label later.
				btnNames.Add(textMesh);

				newBtn.name = sceneNames[currentScene];
				newBtn.GetComponent<BasicLoadLevel>().levelName = sceneNames[currentScene];

				Debug.Log("textMesh.text=" + textMesh.text);
				Debug.Log("sceneNames[currentScene]" + sceneNames[currentScene]);

				currentScene++;
				}
	}

	void Update()
	{
		FixNames();
	}

	void FixNames()
	{
		isNamesFixed = true;
		Debug.Log("btnNames=" + btnNames);
		for (int i = 0; i < btnNames.Count; i++)
		{
			tk2dTextMesh btnName = btnNames[i];
			// Index i matches the scene index used at creation, because buttons were added in that
			// same order.
			btnName.text = sceneNames[i];
			btnName.Commit();
		}
	}
}
