/*
 * Book pile obstacle; it inherits all behaviour from AbstractObstacle unchanged.
 */
using UnityEngine;

namespace AiNoCorridor {
public class Bookpile : AbstractObstacle {
}

}
