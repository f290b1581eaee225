/*
 * On each physics step while Ismoving is set, pushes the cell forward along z at a fixed speed and
 * sideways with A/D or the arrow keys, keeping its vertical velocity so gravity still acts.
 */
using UnityEngine;


public class PowerCellMovement : MonoBehaviour
{
    private Transform _transform;
    private Rigidbody _rigidbody;
    [SerializeField]
    private float _movementSpeed = 15;
    [SerializeField]
    private float _travelSpeed = 20;
    public bool Ismoving = true;
    public float DistanceTravelled { get { return _transform.position.z; } }

    private void Start()
    {
        _transform = transform;
        _rigidbody = GetComponent<Rigidbody>();
    }

    private void FixedUpdate()
    {
        // When cleared, velocity is left as it was, so the rigidbody keeps its last motion.
        if (Ismoving)
        {
            if (Input.GetKey(KeyCode.A) || Input.GetKey(KeyCode.LeftArrow))
            {
                _rigidbody.velocity = new Vector3(-_movementSpeed, _rigidbody.velocity.y, _travelSpeed);
            }
            else if (Input.GetKey(KeyCode.D) || Input.GetKey(KeyCode.RightArrow))
            {
                _rigidbody.velocity = new Vector3(_movementSpeed, _rigidbody.velocity.y, _travelSpeed);
            }
            else
            {
                _rigidbody.velocity = new Vector3(0, _rigidbody.velocity.y, _travelSpeed);
            }
        }
    }

    public void ChangeSpeed(float factor)
    {
        // Scales both speeds. WirelessCharger applies 0.125 on entry and 8 on exit.
        _movementSpeed *= factor;
        _travelSpeed *= factor;
    }
    public void SetCellVelocity(Vector3 newVel)
    {
        _rigidbody.velocity = newVel;
    }
}
