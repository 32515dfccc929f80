/*
 * Drives the minigame-select menu: Start hooks a release handler onto each tk2d button, and each
 * scene button deactivates the menu camera and then loads its scene by name. The School button and
 * the clear button both delete and save all PlayerPrefs, and the clear button then shows "OK!" on
 * its own label for one second.
 */
using UnityEngine;

namespace MinigameSelect
{
public class UIController : MonoBehaviour
{
    [SerializeField] private tk2dCamera cam;
    [SerializeField] private tk2dUIItem btnSchool;
    [SerializeField] private tk2dUIItem btnAiNoCorridor;
    [SerializeField] private tk2dUIItem btnPinball;
    [SerializeField] private tk2dUIItem btnRapBattle;
    [SerializeField] private tk2dUIItem btnSurfNTurf;
    [SerializeField] private tk2dUIItem clearPlayerPrefs;

    private void Start()
    {
        btnSchool.OnRelease += HandleSchoolBtn;
        btnAiNoCorridor.OnRelease += HandleCorridorBtn;
        btnPinball.OnRelease += HandlePinballBtn;
        btnRapBattle.OnRelease += HandleRapBtn;
        btnSurfNTurf.OnRelease += HandleSurfNTurfBtn;
        clearPlayerPrefs.OnRelease += HandleClearPlayerPrefs;
    }

    private void HandleSchoolBtn()
    {
        // All saved data is wiped before the Interstitial scene loads, so that route always starts
        // with empty PlayerPrefs.
        PlayerPrefs.DeleteAll();
        PlayerPrefs.Save();
        cam.gameObject.SetActive(false);
        Application.LoadLevel("Interstitial");
    }

    private void HandleCorridorBtn()
    {
        cam.gameObject.SetActive(false);
        Application.LoadLevel("AiNoCorridor");
    }

    private void HandlePinballBtn()
    {
        cam.gameObject.SetActive(false);
        Application.LoadLevel("Pinball");
    }

    private void HandleRapBtn()
    {
        cam.gameObject.SetActive(false);
        Application.LoadLevel("RapBattle");
    }

    private void HandleSurfNTurfBtn()
    {
        cam.gameObject.SetActive(false);
        Application.LoadLevel("Whoopie");
    }

    private void HandleClearPlayerPrefs()
    {
        PlayerPrefs.DeleteAll();
        PlayerPrefs.Save();
        StartCoroutine(ShowPlayerPrefsCleared());
    }
	private System.Collections.IEnumerator ShowPlayerPrefsCleared()
	{
		tk2dTextMesh text = clearPlayerPrefs.GetComponentInChildren<tk2dTextMesh>();

		// The label text is saved here so it can be put back after the one-second wait; the
		// coroutine runs on this component, so it stops early if the menu object is disabled or
		// destroyed.
		string originalText = text.text;

        text.text = "OK!";

		yield return new WaitForSeconds(1);

		text.text = originalText;
	}
}
}
