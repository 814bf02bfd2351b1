/*
 * A behaviour whose 2D trigger callback is empty, so entering its trigger changes nothing.
 */
using UnityEngine;

public class Mechanic1 : MonoBehaviour
{
    private void OnTriggerEnter2D(Collider2D collision)
    {
    }
}
