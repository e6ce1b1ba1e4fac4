/*
 * Drives the player's rigidbody from keyboard and mouse input. Update samples keys into flags and
 * turns mouse motion into stored angles. FixedUpdate applies those angles and adds velocity along
 * world axes while measured speed stays under a cap. It also sums the path length that Score
 * subtracts, and asks the GameManager to restart after a fall or on the F key.
 */
using UnityEngine;
using System.Runtime;

public class PlayerMovement : MonoBehaviour
{

    public Rigidbody rb;
    public float forwardForce = 500f;
    public float sidewaysForce = 200f;
    public float backwardForce = 200f;
    public float downwardForce = 10f;

    private Vector3 forwardRotation = Vector3.zero;
    /// <summary>
    /// Written in Update and applied in FixedUpdate, so the last stored angles are reapplied on
    /// every physics step until the next Update.
    /// </summary>
    private Vector3 rotation = Vector3.zero;
    private Vector3 rollRotation = Vector3.zero;

    private float lookSensitivity = 5f;

    private Vector3 lastPosition;
    /// <summary>
    /// Starts at 1, so the total is always one unit more than the path actually moved.
    /// </summary>
    public float distanceTravelled = 1;

    private Vector3 _prevPosition;

    private bool forwardKeyInput;
    private bool leftKeyInput;
    private bool rightKeyInput;
    private bool backKeyInput;
    private bool qRotKeyInput;
    private bool eRotKeyInput;
    private bool downKeyInput;

    void Start()
    {
        lastPosition = transform.position;
        rb = GetComponent<Rigidbody>();
    }


    void Update()
    {
        bool keyInputW = Input.GetKey("w");
        bool keyInputA = Input.GetKey("a");
        bool keyInputD = Input.GetKey("d");
        bool keyInputS = Input.GetKey("s");
        bool keyInputQ = Input.GetKey("q");
        bool keyInputE = Input.GetKey("e");

        bool keyInputLeftControl = Input.GetKey(KeyCode.LeftControl);


        float _vertical = Input.GetAxisRaw("Mouse Y");
        float _horisontal = Input.GetAxisRaw("Mouse X");

        // Adds the straight-line distance moved since the last frame, so sideways and backward
        // motion also grow the total.
        CalculateDistanceTravelled();

        if (keyInputW == true){
            forwardKeyInput = true; 
        }
        else{
            forwardKeyInput = false;
        }
        if (keyInputA == true){
            leftKeyInput = true; 
        }
        else{
            leftKeyInput = false;
            
        }
        if (keyInputD == true){
            rightKeyInput = true; 
        }
        else{
            rightKeyInput = false;
        } 
        if (keyInputS == true){
            backKeyInput = true; 
        }
        else{
            backKeyInput = false;
        }
        if (keyInputQ == true){
            qRotKeyInput = true;
        } 
        else{
            qRotKeyInput = false;
        }
        if (keyInputE == true){
            eRotKeyInput = true; 
        }
        else{
            eRotKeyInput = false;
        }
        if (keyInputLeftControl == true){
            downKeyInput = true; 
        }
        else{
            downKeyInput = false;
        }
       

        

        GetYRotationAxis();
        // Vertical mouse motion becomes pitch scaled by 5; horizontal motion becomes yaw scaled by
        // 2.
        Vector3 _forwardRotation = new Vector3(_vertical, 0, 0) * lookSensitivity;
        ForwardRotation(_forwardRotation);
        Vector3 _rotation = new Vector3(0, _horisontal, 0) * 2f;
        Rotate(_rotation);

        // Roll goes through the same field as yaw, so holding Q replaces this frame's yaw with a 5
        // degree roll, and E, checked later, wins if both are held.
        if(keyInputQ == true){
            Vector3 _rollRotation = new Vector3(0, 0, 5f);
            Rotate(_rollRotation);
        }
        if(keyInputE == true){
            Vector3 _rollRotation = new Vector3(0, 0, -5f);
            Rotate(_rollRotation);
        }

    }

    void FixedUpdate()
    {
        // Turns the body by the stored yaw and then pitch on each physics step.
        PerformYMovement();
        PerformXMovement();


        // Time.deltaTime returns the fixed step inside FixedUpdate, so this is velocity in units
        // per second; the first step measures from the world origin.
        var actualDeltaPosition = (transform.position - _prevPosition) / Time.deltaTime;
        _prevPosition = transform.position;

        Debug.Log(actualDeltaPosition);


        // Each direction adds velocity only while measured speed along that world axis is under
        // 100 in that direction.
        if (forwardKeyInput == true && actualDeltaPosition.z < 100f){
            // VelocityChange ignores mass: with a 0.02 s step this adds 500 * 0.02 = 10 units per
            // second each step.
            rb.AddForce(0, 0, forwardForce * Time.deltaTime, ForceMode.VelocityChange);
        }
        if (leftKeyInput == true && actualDeltaPosition.x > -100f){
            rb.AddForce(-sidewaysForce * Time.deltaTime, 0 , 0, ForceMode.VelocityChange);
        }
        if (rightKeyInput == true && actualDeltaPosition.x < 100f){
            rb.AddForce(sidewaysForce * Time.deltaTime, 0, 0, ForceMode.VelocityChange);
        }
         if (backKeyInput == true && actualDeltaPosition.z > -100f){
             rb.AddForce(0, 0, -backwardForce * Time.deltaTime, ForceMode.VelocityChange);
         }
         if (downKeyInput == true && actualDeltaPosition.y > -100f){
             rb.AddForce(0, -downwardForce * Time.deltaTime, 0, ForceMode.VelocityChange);
         }
         
         // Falling below y = -15 or holding F asks the GameManager to reload; its own flag makes
         // repeated calls do nothing.
         if (rb.position.y < -15f || Input.GetKey("f")) 
         {
             FindObjectOfType<GameManager>().RestartLevel();
         }
         else{
             return;
         }
    }

    public void CalculateDistanceTravelled()
    {
        distanceTravelled = distanceTravelled + Vector3.Distance(transform.position, lastPosition);
        lastPosition = transform.position;
    }
    private void GetYRotationAxis(){
        float _horisontalMouseInput = Input.GetAxisRaw("Mouse X");
    }
    public void Rotate(Vector3 _rotation){
        rotation = _rotation;
    }
    public void ForwardRotation(Vector3 _forwardRotation){
        forwardRotation = _forwardRotation;
    }

    private void PerformYMovement(){
        rb.MoveRotation(rb.rotation * Quaternion.Euler(rotation));
    }
    private void PerformXMovement(){
        rb.MoveRotation(rb.rotation * Quaternion.Euler(forwardRotation));
    }

    private void PerformZMovement(){
        rb.MoveRotation(rb.rotation * Quaternion.Euler(rollRotation));
    }
}
