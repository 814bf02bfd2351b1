/*
 * An empty behaviour with no fields or callbacks; attaching it adds no logic.
 */
using UnityEngine;

public class KillHeadLogic : MonoBehaviour
{
}
