/*
 * Generic obstacle that uses AbstractObstacle unchanged and is set up through its inspector
 * fields.
 */
using UnityEngine;

public class GenericObstacle : AbstractObstacle {
}
