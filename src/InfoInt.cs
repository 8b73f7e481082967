/*
 * Component holding a single int, editable in the Inspector.
 */
using UnityEngine;

public class InfoInt : MonoBehaviour
{
    public int _int;
}
