/*
 * Holds one planned move: the object that moves, its target position and how many cells it
 * travels.
 */
using UnityEngine;

internal class Movement
{
    public GameObject movingObject;
    public Vector2 endPos;
    public int move;
    public Movement(GameObject car, Vector2 target, int cells)
    {
        move = cells;
        movingObject = car;
        endPos = target;
    }
}
