/*
 * Length of a road piece, which MnRoad adds to position the next piece.
 */
using UnityEngine;

public class Road : MonoBehaviour
{
	public float lenght;
}
