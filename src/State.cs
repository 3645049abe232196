/*
 * Pairs a list of moves with a 6 by 6 integer grid; copyTo gives the other state a clone of the
 * grid but the same move list object.
 */
using System.Collections.Generic;
using UnityEngine;

internal class State
{
    public LinkedList<Movement> movements;
    public int[,] stateMatrix = new int[6, 6];
    public State(LinkedList<Movement> move, int[,] matrix){
        movements = move;
        stateMatrix = matrix;
    }
    public void copyTo(State a)
    {
        a.movements = movements;
        a.stateMatrix = stateMatrix.Clone() as int[,];
    }
}
