/*
 * Component holding a single float, editable in the Inspector.
 */
using UnityEngine;

public class InfoFloat : MonoBehaviour
{
    public float _float;
}
