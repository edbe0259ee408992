/*
 * Places its object at a fixed start point, stores pointer state passed to canMove, and
 * accumulates a downward velocity each frame.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class PlayerControls : MonoBehaviour
{
    private CharacterController controller;
    private bool usingUI;
    public bool smooth;
    PointerEventData data;
    public float speed = 6.0f;
    public float jumpSpeed = 8.0f;
    public float gravity = 20.0f;
    public float smoothness = 1f;
    private Vector3 moveDirection = Vector3.zero;
    //-------------------------------------------------------
    void Start()
    {
        this.gameObject.transform.position = new Vector3(0f, 0.2f, -8f);
    }
    //-------------------------------------------------------
    public void canMove(bool move,PointerEventData evt)
    {
        usingUI = move;
        data = evt;
    }
    //-------------------------------------------------------
    Vector3 SmoothApproach(Vector3 pastPosition, Vector3 pastTargetPosition, Vector3 targetPosition, float speed)
    {
        // SmoothApproach follows a moving target by exponential decay over t = Time.deltaTime *
        // speed, which must be nonzero. For a still target v is 0, and the result is target +
        // (past - target) * e^-t, so a gap of 10 with t 0.1 shrinks to about 9.05.
        float t = Time.deltaTime * speed;
        Vector3 v = (targetPosition - pastTargetPosition) / t;
        Vector3 f = pastPosition - pastTargetPosition + v;
        return targetPosition - v + f * Mathf.Exp(-t);
    }
    //-------------------------------------------------------
    void Update()
    {
        moveDirection.y -= gravity * Time.deltaTime;
    }
    //-------------------------------------------------------
}
