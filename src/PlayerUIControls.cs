using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// Receives pointer events on a UI element and forwards down and up to the assigned
/// PlayerController, turning two clicks close together into a jump. Every forward is skipped while
/// no player is set.
/// </summary>
public class PlayerUIControls : MonoBehaviour, IPointerDownHandler, IPointerUpHandler,IPointerClickHandler
{
    public PlayerController playerControls;
    public float playerSpeed;

    public Vector2 beginPos;
    public Vector2 diffPos;
    public bool isControlled;
    PointerEventData currentEvt;

    public int tap;
    public float interval = 0.3f;
    public float lastClick;
    //-------------------------------------------------------
    public void setPlayer(PlayerController pc)
    {
        playerControls = pc;
    }
    //-------------------------------------------------------
    public void removePlayer()
    {
        playerControls = null;
    }
    //-------------------------------------------------------
    public void UpdateSpeed(float mUpdateSpeed)
    {
        playerSpeed = mUpdateSpeed;
        if(playerControls != null){
            // PlayerController uses speed as its turning rate, so this changes how fast the player
            // turns to face its drag direction.
            playerControls.speed = playerSpeed;
        }
    }
    //-------------------------------------------------------
    public void OnPointerUp(PointerEventData evt)
    {
        if (playerControls != null)
        {
            playerControls.OnPointerUp(evt);
        }
    }
    //-------------------------------------------------------
    public void OnPointerDown(PointerEventData evt)
    {
        if (playerControls != null)
        {
            playerControls.OnPointerDown(evt);
        }
    }
    //-------------------------------------------------------
    public void OnPointerClick(PointerEventData eventData)
    {
        // A click within interval seconds of lastClick jumps: with lastClick 10.0 and interval
        // 0.3, a click at 10.2 jumps. lastClick only moves on a non-jumping click, so further
        // clicks before 10.3 also jump.
        if (lastClick + interval > Time.time)       
        {
            tap++;
            if (playerControls != null)
            {
                playerControls.Jump();
            }
        }
        else{
            lastClick = Time.time;
        }
    }
    //-------------------------------------------------------
}
