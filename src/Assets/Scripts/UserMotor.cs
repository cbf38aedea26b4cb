using UnityEngine;

// The ball: rolls along the path, turns and scores at each tap, collects crystals, moves the path on and falls off it.
public class UserMotor : MonoBehaviour
{
    public enum DirectMotionType
    {
        STOP,
        RIGHT,
        LEFT
    }

    public DirectMotionType currentMotion = DirectMotionType.STOP;
    public float speed = 2f;
    public float fall_time = 1f;

    bool isFalling;
    DirectMotionType fallMotion;
    CubeInfo lastCube;
    Vector3 lastCubePos;
    int cubesPassed;

    static UserMotor instance;
    public static UserMotor GetInstance() { return instance; }

    void Awake()
    {
        instance = this;
    }

    public void SetDirectMotion(DirectMotionType _type)
    {
        currentMotion = _type;
    }

    void Update()
    {
        if (currentMotion == DirectMotionType.STOP)
        {
            return;
        }
        // A falling ball ignores taps and the ground until StopFalling runs.
        if (isFalling)
        {
            transform.position += (Direction() + Vector3.down) * speed * Time.deltaTime;
            return;
        }
        if (Input.GetMouseButtonDown(0))
        {
            // A tap swaps RIGHT and LEFT. It scores before the check, so the tap that reaches a
            // multiple of 100 recolours the level.
            currentMotion = currentMotion == DirectMotionType.RIGHT ? DirectMotionType.LEFT : DirectMotionType.RIGHT;
            Core.GetInstance().SetCurrentTouchScore(1);
            if (Core.GetInstance().touch_scores % 100 == 0)
            {
                GeneratorLevel.GetInstance().SetRandColorLevel();
            }
        }
        transform.position += Direction() * speed * Time.deltaTime;

        RaycastHit hit;
        // With no ground below, the fall starts once. StopFalling then runs fall_time seconds
        // later.
        if (!Physics.Raycast(transform.position, Vector3.down, out hit))
        {
            isFalling = true;
            Invoke("StopFalling", fall_time);
            return;
        }
        CubeInfo cube = hit.collider.GetComponent<CubeInfo>();
        // This runs only on the first frame over a new cube.
        if (cube != lastCube)
        {
            ReachCube(cube);
        }
    }

    Vector3 Direction()
    {
        // RIGHT moves along +x and anything else along +z.
        return currentMotion == DirectMotionType.RIGHT ? new Vector3(1f, 0f, 0f) : new Vector3(0f, 0f, 1f);
    }

    // Collects the cube's crystal and, past the first cube, sends the oldest cubes falling and adds as many ahead.
    void ReachCube(CubeInfo _cube)
    {
        lastCube = _cube;
        // This keeps the ball's own height, so ContinueMotion puts it back on the cube rather than
        // into it.
        lastCubePos = new Vector3(_cube.transform.position.x, transform.position.y, _cube.transform.position.z);
        if (_cube.isStartElement)
        {
            cubesPassed = 0;
            return;
        }
        cubesPassed++;
        // The first cube after the start leaves the path alone. Each later one drops one cube and
        // adds one.
        if (cubesPassed > 1)
        {
            GeneratorLevel.GetInstance().ElementExhaust();
            GeneratorLevel.GetInstance().AddLevelElement(1);
        }
        foreach (GameObject cristal in _cube.bonus_cristals)
        {
            if (cristal.activeSelf)
            {
                cristal.SetActive(false);
                Core.GetInstance().SetCrystal(1);
            }
        }
    }

    // After the fall: stops and opens the continue offer.
    void StopFalling()
    {
        isFalling = false;
        // ContinueMotion turns the opposite way from this.
        fallMotion = currentMotion;
        currentMotion = DirectMotionType.STOP;
        Core core = Core.GetInstance();
        // The continue cost is touch_scores / 20, so 60 scores shows 3.
        core.mc_Keepgame_GUI.cristal_count.text = string.Empty + core.touch_scores / 20;
        core.mc_Keepgame_GUI.gameObject.SetActive(true);
    }

    // Back on the centre of the last cube, rolling on in the other direction.
    public void ContinueMotion()
    {
        transform.position = lastCubePos;
        currentMotion = fallMotion == DirectMotionType.RIGHT ? DirectMotionType.LEFT : DirectMotionType.RIGHT;
    }
}
