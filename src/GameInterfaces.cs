/*
 * Small contracts between game objects: moving characters into place, door triggers, warping
 * navigation agents, destinations reporting range and position, and player hits on obstacles.
 */
using UnityEngine;

public interface IAIMediator
{
}

public interface ICharacterPosition
{
    void MoveCharactersToPosition();
}

public interface IDoorTrigger
{
    void DoTrigger();
}

public interface INavAgentController
{
    void WarpToPosition(Vector3 dest);
}

public interface INavigationDest
{
    float GetRange();
    Vector3 GetWorldPosition();
    void ActivateInRange();
}

public interface IObstacle
{
    void DoPlayerHit();
}

public interface ISegment
{
}
