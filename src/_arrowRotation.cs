using UnityEngine;

public class _arrowRotation : MonoBehaviour {

    private Vector3 direction; // направление стрелки
    private Quaternion moveDirection;
    private float angle_;

    public GameObject curPoint; // текущая точка для стрелки
    public float rotationSpeed = 1.0f; // угловая скорость вращения
    public float arrowHeight = 1.5f; // высота стрелки

    // Use this for initialization
    void Start()
    {
        // A zero speed from the inspector falls back to 1.
        if (rotationSpeed == 0f)
            rotationSpeed = 1.0f;
    }

    // Update is called once per frame
    void Update()
    {
        direction.x = curPoint.transform.position.x - transform.position.x;
        // Zeroing the height keeps the arrow turning only about the vertical axis.
        direction.y = 0;
        direction.z = curPoint.transform.position.z - transform.position.z;
        // If the target is straight above or below, direction is zero and the look rotation has no
        // defined heading.
        moveDirection = Quaternion.LookRotation(direction.normalized);

        angle_ = Vector3.Angle(transform.forward, direction);
        if (angle_ > 180f)
            angle_ = -angle_ + 360.0f;

        // Only the yaw is applied, so any tilt of the arrow is reset each frame.
        transform.rotation = Quaternion.Euler(0f, moveDirection.eulerAngles.y, 0f);
    }
}
