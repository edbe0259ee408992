using UnityEngine;

/// <summary>
/// Once moveTowards is called, the coin flies to the target at speed until it is there.
/// </summary>
public class Coin : MonoBehaviour
{
    public float speed = 10f;
    Transform target;
    //-------------------------------------------------------
    public void moveTowards(Transform target)
    {
        this.target = target;
    }
    //-------------------------------------------------------
    void Update()
    {
        if (target)
        {
            transform.position = Vector3.MoveTowards(transform.position, target.position, speed * Time.deltaTime);
        }
    }
}
