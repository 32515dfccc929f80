/*
 * Sets the sibling TextMesh to the game's rules text at start.
 */
using UnityEngine;

public class SetTextMesh : MonoBehaviour {
	
	void Start()
	{
		gameObject.GetComponent<TextMesh>().text = "PLAY ROCK PAPER SCISSORS\nAGAINST WICKED WILL\n\nIF YOU WIN YOU RAP\n\nFIRST TO RAP\nTHREE TIMES\nIS THE CHAMP!";
	}
	
	void Update()
	{
		
	}

}
