/*
 * Abstract base that lets callers switch a face's expression profile by name.
 */
using UnityEngine;

public abstract class FacialExpressions : MonoBehaviour {

    abstract public void SetProfile(string profileName);

}
