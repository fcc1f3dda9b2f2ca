/*
 * Turns button presses or the horizontal axis into one motor speed applied to both wheel joints,
 * while canDrive is on.
 */
using UnityEngine;
using EduUtils.Events;
using EduUtils.Characters;
using EduUtils.Visual;

public class CarMovement : MonoBehaviour
{
    public Transform[] MoveButtons;
    public float RotationSpeed, speed = 500;
    public WheelJoint2D BackWeel, FrontWheel;
    public Rigidbody2D CarBody;
    public bool canDrive;
    [ReadOnly]
    public float Movement, Rotation;
    bool[] isMoveButtonClicked = new bool[2];
	
	void Start()
    {
        foreach (var target in MoveButtons)
            target.gameObject.AddComponent<MouseEventSystem>().MouseEvent += doMoveClick;
    }

    void doMoveClick(GameObject target, MouseEventType type)
    {
        if(type == MouseEventType.DOWN && canDrive)
        {
            // The button's index picks the direction: button 0 gives minus speed, button 1 plus
            // speed.
            int moveIndex = System.Array.IndexOf(MoveButtons, target.transform);
            isMoveButtonClicked[moveIndex] = true;
        }
    }

    void Update()
    {
        if(canDrive)
        {
            // Releasing the mouse anywhere clears both buttons.
            if (Input.GetMouseButtonUp(0))
            {
                isMoveButtonClicked[0] = false;
                isMoveButtonClicked[1] = false;
            }

            if (isMoveButtonClicked[0] || isMoveButtonClicked[1])
                Movement = ((isMoveButtonClicked[0] ? -1 : 1) * speed);
            else
                Movement = -Input.GetAxis("Horizontal") * speed;
        }
        else
        {
            isMoveButtonClicked[0] = false;
            isMoveButtonClicked[1] = false;
            Movement = 0;
        }
    }

    private void FixedUpdate()
    {
        // With no input the motors are off so the wheels roll freely.
        if(Movement == 0)
        {
            BackWeel.useMotor = false;
            FrontWheel.useMotor = false;
        }
        else
        {
            BackWeel.useMotor = true;
            FrontWheel.useMotor = true;

            JointMotor2D move = new JointMotor2D { motorSpeed = this.Movement, maxMotorTorque = 10000 };
            BackWeel.motor = move;
            FrontWheel.motor = move;
        }
    }

}
