/*
 * Empty marker component; Brick masks its skeletons only when one sits among its children.
 */
using UnityEngine;

public class MaskFlag : MonoBehaviour
{
}
