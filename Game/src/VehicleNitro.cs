using UnityEngine;

/// <summary>
/// Pushes the car's Rigidbody forward while nitro is applied.
/// </summary>
[RequireComponent(typeof(Rigidbody))]
public class VehicleNitro : MonoBehaviour
{
    /// <summary>
    /// Whether the push is on.
    /// </summary>
    public bool applyNitro;

    [SerializeField]
    private float _force = 20f;

    private Rigidbody _rigidbody;

    private void Awake()
    {
        _rigidbody = GetComponent<Rigidbody>();
    }

    private void FixedUpdate()
    {
        if (applyNitro)
        {
            _rigidbody.AddForce(transform.forward * _force);
        }
    }
}
