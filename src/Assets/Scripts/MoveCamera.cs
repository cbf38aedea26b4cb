using UnityEngine;

public class MoveCamera : MonoBehaviour
{
    Vector3 offset;

    void Start()
    {
        offset = transform.position - UserMotor.GetInstance().transform.position;
    }

    // Follows the ball along the path, not down when it falls.
    void Update()
    {
        Vector3 ball = UserMotor.GetInstance().transform.position;
        transform.position = new Vector3(ball.x + offset.x, transform.position.y, ball.z + offset.z);
    }

    public void ReposCamera()
    {
        transform.position = UserMotor.GetInstance().transform.position + offset;
    }
}
