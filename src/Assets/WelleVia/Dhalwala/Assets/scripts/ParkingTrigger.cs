/*
 * Calls enemyDown on the first active GamePlay when the static PlayerCar's collider enters this
 * trigger.
 */
using UnityEngine;

public class ParkingTrigger : MonoBehaviour
{
    public static GameObject PlayerCar;

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject == PlayerCar)
        {
            FindObjectOfType<GamePlay>().enemyDown();
        }
    }
}
