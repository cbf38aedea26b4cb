using UnityEngine;

public class MoveCamera : MonoBehaviour
{
    Vector3 offset;

    void Start()
    {
        offset = transform.position - UserMotor.GetInstance().transform.position;
    }

    // Follows the ball while it rolls along the path, not down when it falls.
    void Update()
    {
        UserMotor ball = UserMotor.GetInstance();
        if (ball.currentMotion != UserMotor.DirectMotionType.STOP)
        {
            transform.position = new Vector3(ball.transform.position.x + offset.x, transform.position.y, ball.transform.position.z + offset.z);
        }
    }

    public void ReposCamera()
    {
        transform.position = UserMotor.GetInstance().transform.position + offset;
    }
}
