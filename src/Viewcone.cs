/*
 * Holds serialized settings for one view cone, namely name, angle, distance, offset angle, debug
 * colour and alert probability, with no behaviour of its own.
 */
using UnityEngine;

[System.Serializable]
public class Viewcone 
{
    [SerializeField]
    private string name = "Cone";
    [SerializeField]
    public float angle = 45.0f;
    [SerializeField]
    public float distance = 1.0f;
    [SerializeField]
    public float offsetAngle;
    [SerializeField]
    public Color debugColor = Color.red;
    [SerializeField]
    public float alertProbability;
}
