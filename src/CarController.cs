/*
 * Drives a vehicle forward with a capped force, jumps on click, clamps its tilt, and switches
 * vehicles at stations through RunnerGame. A childless object instead collects obstacle and finish
 * triggers, ending the game through main.die.
 */
using UnityEngine;
using DG.Tweening;
using EduUtils.Events;
using EduUtils.Characters;
using EduUtils.Visual;

public class CarController : MonoBehaviour
{
    public RunnerGame main;
    public float speed, jumpForce;
    private Rigidbody2D rb;
    public bool canJump = true;
    /// <summary>
    /// A click is seen for one rendered frame, which may hold no fixed step or several, so Update
    /// keeps it for the next fixed step.
    /// </summary>
    bool clicked;
    float minRotation = -30f, maxRotation = 30f;

    void Start()
    {
        rb = GetComponent<Rigidbody2D>();

        gameObject.GetOrAddComponent<ColliderEventSystem>().TriggerEntered += VehicleSwitcherEvent;

        // Children get collision listeners that reopen jumping on landing.
        if (gameObject.transform.childCount != 0)
            for(int i = 0; i< transform.childCount; i++)
                transform.GetChild(i).gameObject.AddComponent<ColliderEventSystem>().ColliderEntered += RoadEventTarget;
        else
            gameObject.AddComponent<ColliderEventSystem>().TriggerEntered += planeCollectEvent;
    }

    void planeCollectEvent(ColliderEventSystem eventTarget, Collider2D other)
    {
        if(other.tag == "obstacle")
        {
            Debug.Log("Bad!");
            main.TakeLife();
            Instantiate(main.poofFX, transform.position, Quaternion.identity);
            // Disabling the obstacle's collider keeps it from costing a second life.
            other.GetComponent<Collider2D>().enabled = false;
        }

        if (other.tag == "Finish")
        {
            Debug.Log("Finish");
            main.plane.transform.DOScale(0, 1.45f);
            speed = 0;
            GetComponent<FlappyChar>().dead = true;
            // The plane shrinks over 1.45 s while flying 1.5 s to main.ferma, so it is gone before
            // the stars and die(1) follow.
            main.plane.transform.DOMove(main.ferma.position, 1.5f).OnComplete(() => {
                Destroy(transform.parent.gameObject, 0.1f);
                main.MakeGoodSound();
                Instantiate(main.starsFX, Vector3.zero, Quaternion.identity).ParticleSystemDone += Complete;
            });
        }
        
    }

    void Complete(ParticleSystemEvent target)
    {
        Debug.Log("END GAME GOOD!");
        main.die(1);
    }

    void RoadEventTarget(ColliderEventSystem eventTarget, Collider2D other)
    {
        canJump = true;
    }

    void VehicleSwitcherEvent(ColliderEventSystem eventTarget, Collider2D other)
    {
        if (other.tag == "station")
        {
            ObjectSequence vehicleSeq = other.transform.GetChild(0).GetComponent<ObjectSequence>();
            MaskSwitcher masker = other.GetComponent<MaskSwitcher>();

            // All station edge colliders are turned off first; a wrong choice turns them back on,
            // a correct one leaves them off.
            for (int i = 0; i < main.ActivedStations.Length; i++)
                main.ActivedStations[i].GetComponent<EdgeCollider2D>().enabled = false;

            if(!masker.correct)
            {
                Debug.Log("Bad");
                main.TakeLife();

                for (int i = 0; i < main.ActivedStations.Length; i++)
                    main.ActivedStations[i].GetComponent<EdgeCollider2D>().enabled = true;

                // Sends the car back to the reset point of the last passed station, so
                // pastStations must be at least 1.
                transform.position = new Vector3(main.ResetPoints[main.pastStations - 1].position.x, main.ResetPoints[main.pastStations - 1].position.y, 0);
                canJump = false;
                main.ShowBubble();
            }
            else
            {
                main.MakeGoodSound();
                main.arrived = false;
                other.GetComponent<EdgeCollider2D>().enabled = false;

                Vector3 move = new Vector3(masker.mask.position.x - 2.5f, masker.mask.position.y);
                masker.mask.transform.position = move;

                Vector3 pos = new Vector3(transform.position.x, transform.position.y + 0.3f);
                main.Vehicles.setCurrentChildIndex(vehicleSeq.CurrentChildIndex);

                // From vehicle index 4 on, hasStations turns off, stopping jumps and the forward
                // force below.
                if (main.Vehicles.CurrentChildIndex >= 4)
                    main.hasStations = false;
                
                main.Vehicles.CurrentChild.transform.position = pos;
                main.SetTarget();
            }

        }

    }

    void Update()
    {
        if (Input.GetMouseButtonDown(0))
            clicked = true;
    }

    private void FixedUpdate()
    {
        // The flag is cleared on every fixed step, so one click gives at most one jump.
        bool jump = clicked;
        clicked = false;
        if(canJump && jump && main.hasStations)
        {
            // A zero-direction raycast tests only the point under the mouse; clicks on a "button"
            // collider do not jump.
            RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);

            if (hit && hit.collider.tag == "button")
                return;

            canJump = false;
            rb.AddForce(Vector3.up * (jumpForce * 100));
        }
        if (main.hasStations)
        {
            float rotationValue = rb.rotation;
            if (rotationValue > maxRotation)
                rotationValue = maxRotation;
            else if (rotationValue < minRotation)
                rotationValue = minRotation;
            rb.rotation = rotationValue;

            // The force that would produce the current horizontal velocity in one step. With mass
            // 1, a 0.02 s step and velocity 5, Xforce is 250; speed 500 adds 250, and from
            // velocity 10 up no force is added.
            float Xforce = (rb.velocity.x / Time.fixedDeltaTime) * rb.mass;
            if (speed - Xforce > 0)
                rb.AddForce(new Vector2(speed - Xforce, 0));
        }
        
    }

}
