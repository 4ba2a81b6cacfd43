/*
 * Keeps a trigger hitbox off until the shared attack flag is set, then enables it, spawns a spark
 * on cage contact, and disables it when that contact ends.
 */
using UnityEngine;

public class AttackController : MonoBehaviour
{
    GameObject attackSpark;
    BoxCollider boxCollider;

    // Use this for initialization
    void Start()
    {
        attackSpark = (GameObject)Resources.Load("Effects/AttackSpark");
        boxCollider = this.GetComponent<BoxCollider>();
        boxCollider.enabled = false;

    }
    // LateUpdate is called once per frame
    void LateUpdate()
    {
        if (Variables.isAttackCage == true)
        {
            // Clearing the flag means each signal enables the hitbox once, and it stays on until a
            // cage exit.
            Variables.isAttackCage = false;
            boxCollider.enabled = true;
        }
    }
    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Cage"))
        {
            Instantiate(attackSpark, this.transform.position, attackSpark.transform.rotation);
        }
    }
    void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Cage"))
        {
            boxCollider.enabled = false;
        }
    }
}
