/*
 * Exposes an inspector-assigned array of obstacles through GetObjects, unchanged.
 */
using UnityEngine;
using AiNoCorridor;

public class AreaLayout : MonoBehaviour
{
    [SerializeField]
    private AbstractObstacle[] myObjects;

    public AreaLayout()
    {

    }

    public AbstractObstacle[] GetObjects() { return myObjects; }
}
