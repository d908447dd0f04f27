/*
 * Drives an AI car along a lane. Each frame it snaps to the ground, stays inside the lane edges,
 * steers away from obstacles ahead and moves forward at drivingSpeed. OnTransitionIn starts it
 * moving, OnStartGame turns on solid collisions and distance-based speed control, and the energy
 * bar events pause or resume it. Helpers edit the position and eulerAngles fields, and Update
 * copies them onto the transform only while isPlayerActive is true.
 */
using UnityEngine;
using I2.Loc;

public class AIDriver : MonoBehaviour
{
    protected Vector3 position, eulerAngles;
    protected float drivingSpeed;
    private Vector3 raycastOffset, raycastPosition;
    protected Collider myCollider;
    protected GameObject player;
    private bool isAdjustingSpeed;
    protected bool isPlayerActive, isCollisionActive;
    private bool isIncreasingSpeed;

    [SerializeField]
    protected float MaxSpeed, MinSpeed;
    [SerializeField]
    private float IncreaseSpeedDistance, DecreaseSpeedDistance;
    [SerializeField]
    private LayerMask ObstaclesLayerMask;

    //Private Variables
    private float turningSpeed = 90.0f;

    protected virtual void Awake()
    {
        position = transform.position;

        eulerAngles = Vector3.zero;
        // Starting yaw is random within -30 to 30 degrees.
        eulerAngles.y = Random.Range(-30f, 30f);
        transform.eulerAngles = eulerAngles;

        drivingSpeed = 0;
        raycastOffset = new Vector3(0, 0.3f, 0);
        myCollider = GetComponent<Collider>();
        player = GameObject.FindGameObjectWithTag("Player");
    }

    void OnEnable()
    {
        StartGame.OnTransitionIn += OnTransitionIn;
        Player.OnStartGame += OnStartGame;
        EnergyBar.OnCrashDepleted += PlayerInactive;
        EnergyBar.OnEnergyDepleted += PlayerInactive;
        EnergyBar.OnAnotherLife += PlayerActive;
    }

    void OnDisable()
    {
        StartGame.OnTransitionIn -= OnTransitionIn;
        Player.OnStartGame -= OnStartGame;
        EnergyBar.OnCrashDepleted -= PlayerInactive;
        EnergyBar.OnEnergyDepleted -= PlayerInactive;
        EnergyBar.OnAnotherLife -= PlayerActive;
    }

    protected virtual void OnTransitionIn()
    {
        drivingSpeed =  MaxSpeed;
        isPlayerActive = true;
    }

    void OnStartGame()
    {
        myCollider.isTrigger = false;
        isAdjustingSpeed = true;
        isCollisionActive = true;
    }

    protected virtual void PlayerInactive()
    {
        isPlayerActive = false;
        isCollisionActive = false;
    }

    protected virtual void PlayerActive()
    {
        isPlayerActive = true;
        isCollisionActive = true;
    }

    void Update()
    {
        // This runs even while inactive, so ground height and lane limits stay current in the
        // working pose while the transform is frozen.
        CheckGround();

        if(isAdjustingSpeed)
        DetermineSpeed();

        if (isPlayerActive)
        {
            AvoidObstacles();

            position += transform.forward * drivingSpeed * Time.deltaTime;

            transform.eulerAngles = eulerAngles;
            transform.position = position;
        }
    }

    void DetermineSpeed()
    {
        float distanceFromPlayer = transform.position.z - player.transform.position.z;

        // Outside the band between the two distances, speed changes by 4 per second toward the
        // band; inside it, the last direction continues at 1 per second. Example with
        // DecreaseSpeedDistance 20 and IncreaseSpeedDistance 10: at 15 after having been at 8, the
        // car keeps gaining 1 per second until it passes 20.
        if (distanceFromPlayer > DecreaseSpeedDistance)
        {
            drivingSpeed -= Time.deltaTime * 4;
            isIncreasingSpeed = false;
        }
        else if (distanceFromPlayer < IncreaseSpeedDistance)
        {
            drivingSpeed += Time.deltaTime * 4;
            isIncreasingSpeed = true;
        }
        else if (isIncreasingSpeed)
        {
            drivingSpeed += Time.deltaTime;
        }
        else
        {
            drivingSpeed -= Time.deltaTime;
        }

        drivingSpeed = Mathf.Clamp(drivingSpeed, MinSpeed, MaxSpeed);
    }

    //This is just a simple function to avoid walls/obstacles
    void AvoidObstacles()
    {
        // The turn direction points toward x = 0: negative for cars right of centre, positive for
        // cars left of it or exactly at it.
        if (position.x > 0f)
            turningSpeed = -Mathf.Abs(turningSpeed);
        else
            turningSpeed = Mathf.Abs(turningSpeed);


        raycastPosition = transform.position + raycastOffset;

        Debug.DrawLine(raycastPosition, raycastPosition + transform.forward * 5, Color.red);

        RaycastHit hit;
        // Steers only while an obstacle is within 10 units ahead; the rate doubles while the
        // current heading points opposite to the turn direction.
        if (Physics.Raycast(raycastPosition, transform.forward, out hit, 10.0f, ObstaclesLayerMask))
        {
            if (turningSpeed > 0)
            {
                if (eulerAngles.y < 0)
                    eulerAngles.y += (turningSpeed * Time.deltaTime * 2);
                else
                    eulerAngles.y += turningSpeed * Time.deltaTime;
            }
            else
            {
                if (eulerAngles.y > 0)
                    eulerAngles.y += (turningSpeed * Time.deltaTime * 2);
                else
                    eulerAngles.y += turningSpeed * Time.deltaTime;
            }
        }

        // Heading is held within ±80 degrees every frame, hit or not.
        eulerAngles.y = Mathf.Clamp(eulerAngles.y, -80f, 80f);
    }

    //This function will determine the y positon of our car
    protected void CheckGround()
    {
        RaycastHit hit;
        // The ray starts 0.3 above the pivot and reaches 0.3 below it, ignoring triggers; with no
        // hit the car sits at y = 0.
        if (Physics.Raycast(transform.position + raycastOffset, Vector3.down, out hit, 0.6f, ObstaclesLayerMask, QueryTriggerInteraction.Ignore))
        {
            position.y = hit.point.y;
        }
        else
        {
            position.y = 0f;
        }

        CheckBoundary();
    }

    protected virtual void CheckBoundary()
    {
        // Lane edges are x = ±5.4 less half the collider width; crossing one puts the car 0.1 back
        // inside, angled 10 degrees toward the centre. Example: extents.x 0.8 gives limit 4.6 and
        // reset 4.5.
        if (position.x > 5.4f - myCollider.bounds.extents.x)
        {
            eulerAngles.y = -10;
            position.x = 5.3f - myCollider.bounds.extents.x;
        }
        else if (position.x < -5.4f + myCollider.bounds.extents.x)
        {
            eulerAngles.y = 10;
            position.x = -5.3f + myCollider.bounds.extents.x;
        }
    }
}
