/*
 * Component holding one byte, float, int and string value, set in the Inspector.
 */
using UnityEngine;

public class ConstVar : MonoBehaviour
{
    public byte _byte;
    public float _float;
    public int _int;
    public string _string;
}
