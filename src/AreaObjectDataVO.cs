/*
 * A plain serializable record of one placed prefab, holding its name plus its world and local
 * position and rotation, filled by a constructor that copies each argument into the matching
 * field.
 */
using System;
using UnityEngine;

/*
 * Holds the objects data
 * */

[Serializable]
public class AreaObjectDataVO
{
    public string prefabName;
    public Vector3 position;
    public Quaternion rotation;
    public Vector3 localPosition;
    public Quaternion localRotation;

    // Allow the object to be made
    public AreaObjectDataVO( string pPrefabName, Vector3 pPosition, Quaternion pRotation, Vector3 pLocalPosition, Quaternion pLocalRotation )
    {
        prefabName = pPrefabName;
        position = pPosition;
        rotation = pRotation;
        localPosition = pLocalPosition;
        localRotation = pLocalRotation;
    }
}
