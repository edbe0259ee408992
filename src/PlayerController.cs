/*
 * Moves a CharacterController-driven runner from pointer drags and double-tap jumps, and reacts to
 * pickups and the finish hazard. PlayerUIControls forwards pointer down and up here, which set
 * usingUI and store the event whose delta Update reads each frame. Update lerps that delta into a
 * direction, turns to face along it and moves by Speed. It then applies a separate vertical
 * velocity with gravity, drag and buffered jumps. Tagged triggers hand coin, magnet and slower
 * pickups to GameControler, and a Finish trigger ends the run.
 */
using UnityEngine;
using UnityEngine.EventSystems;

[System.Serializable]
public class Boundary
{
    public float xMin, xMax, zMin, zMax;
}

public class PlayerController : MonoBehaviour
{
    public bool usingUI;
    PointerEventData currData;

    [Range(5, 100)]
    public float speed;
    [Range(2, 100)]
    public float smoothness;

    public Boundary boundary;
    public float moveHorizontal;
    public float moveVertical;

    public AudioSource _audioManager;
    public AudioClip runingFx;
    public AudioClip deathFx;
    public ParticleSystem effect;
    public ParticleSystem coinseffect;
    public Animation _animationComponent;
    public bool isGrounded;
    public bool canJump;
    float normalizeValue;
    CharacterController controller;
    public LayerMask Ground;
    public Vector3 Drag;
    private CharacterController _controller;

    private Vector3 _velocity;

    private Transform _groundChecker;
    //-------------------------------------------------------
    public void Jump(){
        print("Jumped");
        // The request stays set until Update finds the controller grounded, so a tap in mid-air
        // jumps on landing.
        canJump = true;
    }
    //-------------------------------------------------------
    public void OnPointerUp(PointerEventData evt)
    {
        usingUI = false;
        currData = evt;
    }
    //-------------------------------------------------------
    public void OnPointerDown(PointerEventData evt)
    {
        usingUI = true;
        currData = evt;
    }
    //-------------------------------------------------------
    void OnEnable()
    {
        // OnEnable runs before Start, so the audio source and animation are fetched here, while
        // _controller is only assigned in Start.
        _audioManager = GetComponent<AudioSource>();
        _animationComponent = GetComponentInChildren<Animation>();
        _audioManager.clip = runingFx;
        _audioManager.loop = true;
        _audioManager.Play();
        effect.Stop(true);
        coinseffect.Stop(true);

    }
    //-------------------------------------------------------
    void OnTriggerEnter(Collider Other)
    {
        if (Other.tag == "Finish")
        {
            // The death clip replaces the running loop only when audio is playing.
            if (_audioManager.isPlaying)
            {
                _audioManager.Stop();
                _audioManager.loop = false;
                _audioManager.clip = deathFx;
                _audioManager.Play();
            }
            _animationComponent.CrossFade("Death", 0.2f, PlayMode.StopAll);
            transform.position = new Vector3(transform.position.x, 0, transform.position.z);
            _controller.enabled = false;
            GameControler.instance.GameOver();
            effect.Play(true);
        }
        else if (Other.tag == "Coins")
        {
            GameControler.instance.addCoin(Other.transform);
            // The effect copy is placed one unit above the coin and then detached, so destroying
            // the coin does not take it along; it removes itself after 2 seconds.
            GameObject pickupEffect = Instantiate(coinseffect.gameObject);
            pickupEffect.transform.parent = Other.gameObject.transform;
            pickupEffect.transform.position = Other.gameObject.transform.position+ Vector3.up;
            pickupEffect.transform.parent = null;
            pickupEffect.GetComponent<ParticleSystem>().Play(true);
            Destroy(pickupEffect,2f);
            Destroy(Other.gameObject);
        }
        else if (Other.tag == "Magnet")
        {
            GameControler.instance.enableMagnet();
            Destroy(Other.gameObject);
        }
        else if (Other.tag == "Slower")
        {
            GameControler.instance.enableSlowerTime();
            Destroy(Other.gameObject);
        }
    }
    //-------------------------------------------------------
    void Start(){
        _controller = GetComponent<CharacterController>();
        _groundChecker = transform.GetChild(0);
    }
    //-------------------------------------------------------
    void Update(){
        // A landed controller clears downward velocity so gravity does not keep accumulating while
        // standing.
        _isGrounded = _controller.isGrounded;
        if (_isGrounded && _velocity.y < 0)
        {
            _velocity.y = 0;
        }

        if(GameControler.instance.isGameOver == false){
            if (usingUI)
            {
                // Each frame the axes move a fraction Time.deltaTime * smoothness of the way
                // toward the drag delta; at smoothness 10 and 0.02 s frames that is 20 percent.
                moveHorizontal = Mathf.Lerp(moveHorizontal,currData.delta.x, Time.deltaTime * smoothness);
                moveVertical = Mathf.Lerp(moveVertical,currData.delta.y, Time.deltaTime * smoothness);
            }
            else
            {
                moveVertical = moveHorizontal = 0;
            }
            Vector3 dir = new Vector3(moveHorizontal,0, moveVertical);
            if(usingUI){
                // speed sets only how fast the facing turns, while Speed below scales movement.
                transform.forward = Vector3.Lerp(transform.forward, dir, Time.deltaTime * speed);
            }else{
                transform.forward = Vector3.Lerp(transform.forward, Vector3.forward, Time.deltaTime * speed);
            }


            _controller.Move(dir * Time.deltaTime * Speed);

            //Makes the player jump

            if (canJump && _isGrounded)
            {
                // Launch speed sqrt(2 * JumpHeight * -Gravity) reaches JumpHeight; with 2 and
                // -9.81 it is about 6.26. Gravity must stay negative, or the root is taken of a
                // negative number.
                _velocity.y += Mathf.Sqrt(JumpHeight * -2 * Gravity);
                canJump = false;
            }
            _velocity.y += Gravity * Time.deltaTime;
            // Each axis is divided by 1 + Drag * Time.deltaTime; Drag.y 1 at 0.02 s frames divides
            // by 1.02, shrinking vertical velocity about 2 percent per frame.
            _velocity.x /= 1 + Drag.x * Time.deltaTime;
            _velocity.y /= 1 + Drag.y * Time.deltaTime;
            _velocity.z /= 1 + Drag.z * Time.deltaTime;

            _controller.Move(_velocity * Time.deltaTime);
        }
    }
    //-------------------------------------------------------

    
    public Vector3 moveDirection = Vector3.zero;
    public float Speed = 5.0f;
    public float JumpHeight = 2.0f;
    public float Gravity = -9.81f;
    public float GroundDistance = 0.2f;
    public float DashDistance = 5f;
    public float jumpSpeed = 8.0f;
    public float gravity = 10.0f;
    public float speedC = 6.0f;
    public float jumpSpeedC = 8.0f;
    public float gravityC = 20.0f;
    bool _isGrounded = true;
}
