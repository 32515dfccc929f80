/*
 * Makes one bone chain follow another. Start collects each chain by walking down first children,
 * skipping objects named "segment" and hiding renderers. Each frame, Update pins the first bone to
 * toiletCenter. It places the next two with GetPositionBetween at 0.66 and 0.33 between the first
 * chain bone and toiletCenter. It copies the first seven chain bone positions onto bones 3 to 9.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class Tentacle : MonoBehaviour {
    public GameObject myBaseObject;
    public GameObject chainObject;
    public GameObject toiletCenter;
    public List<GameObject> myBones;
    public List<GameObject> chainBones;
	
	void Start () {
        // The lists are filled in Start, and Update reads them by fixed index. myBones needs at
        // least ten entries and chainBones at least seven.
        this.AddToList(this.myBones, this.myBaseObject);
        this.AddToList(this.chainBones, this.chainObject);
		
	}
    private void AddToList(List<GameObject> inList, GameObject bone)
    {
        // "segment" objects are walked through but not added, so list indexes count only the other
        // bones. Renderers are hidden on all of them.
        if (!bone.name.Equals("segment"))
        {
            inList.Add(bone);
        }
        if (bone.renderer != null)
        {
            bone.renderer.enabled = false;
        }
        if (bone.transform.childCount > 0)
        {
            // Only the first child is followed, so a branching hierarchy contributes just its
            // first path.
            this.AddToList(inList, bone.transform.GetChild(0).gameObject);
        }          
    }

	void Update () {
        myBones[0].transform.position = toiletCenter.transform.position;
        myBones[1].transform.position = Gardadex_Utils.GetPositionBetween( 0.66f, chainBones[0].transform.position, toiletCenter.transform.position);
        myBones[2].transform.position = Gardadex_Utils.GetPositionBetween(0.33f, chainBones[0].transform.position, toiletCenter.transform.position);
        // Bone i + 3 copies chain bone i for i from 0 to 6. Shorter lists throw
        // ArgumentOutOfRangeException.
        for(int i = 0; i < 7; ++i)
        {
            myBones[i+3].transform.position = chainBones[i].transform.position;
        }
	}
}
