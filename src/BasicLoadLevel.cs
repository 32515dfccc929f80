/*
 * Shows the scene name set in levelName as this button's label and loads that same scene when
 * OnLoadLevel is called, so one inspector string sets both the text and the target.
 */
using UnityEngine;

public class BasicLoadLevel : MonoBehaviour
{
    [SerializeField] public string
        levelName;
//-------------------------------------------------------------------------------------------------------
    void Start ()
    {
        // Needs a child at ButtonGraphic/Text that has a tk2dTextMesh; Commit applies the new text
        // to the mesh.
        tk2dTextMesh _Label = transform.Find("ButtonGraphic/Text").GetComponent<tk2dTextMesh>();  
        _Label.text = levelName;
        _Label.Commit();
    }
//-------------------------------------------------------------------------------------------------------
    public void OnLoadLevel()
    {
        Application.LoadLevel (levelName);
    }
//-------------------------------------------------------------------------------------------------------
}
//=======================================================================================================
