/*
 * Component holding a flag that defaults to false and one that defaults to true, both editable in
 * the Inspector.
 */
using UnityEngine;

public class InfoBool : MonoBehaviour
{
    public bool _false;
    public bool _true = true;
}
