/*
 * Holds an inspector-set integer array, availablePoints, with no behaviour.
 */
using UnityEngine;

public class BallPath : MonoBehaviour {

    public int[] availablePoints;
}
