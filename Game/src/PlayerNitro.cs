/*
 * Gives the player a nitro meter from 0 to 100. Each Powerups trigger adds 25, and holding the
 * nitro input (UniversalInput.NitroKey or Left Ctrl) drains it at 10 per second while setting
 * VehicleNitro.applyNitro. For example, one pickup gives 2.5 seconds of boost.
 */
using UnityEngine;

public class PlayerNitro : MonoBehaviour
{

    [SerializeField]
    private VehicleNitro _vehicleNitro;

    public float NitroLevel { get; private set; }

    private bool _nitroChanged;

    private void Start()
    {
        NitroLevel = 0f;
    }

    private void FixedUpdate()
    {
        if (_vehicleNitro == null)
        {
            return;
        }

        if (UniversalInput.NitroKey || Input.GetKey(KeyCode.LeftControl))
        {
            if (NitroLevel > 0)
            {
                _vehicleNitro.applyNitro = true;
                // Inside FixedUpdate, Time.deltaTime returns the fixed step. At a 0.02 step, each
                // tick removes 0.2.
                NitroLevel -= Time.deltaTime * 10f;
                if (NitroLevel <= 0f)
                {
                    NitroLevel = 0f;
                    _nitroChanged = true;
                }
            }
            else if (_nitroChanged)
            {
                _nitroChanged = false;
                _vehicleNitro.applyNitro = false;
            }
        }
        else
        {
            _vehicleNitro.applyNitro = false;
        }
    }

    public void OnTriggerEnter(Collider collider)
    {
        if (collider.GetComponent<Powerups>())
        {
            Powerups powerUp = collider.GetComponent<Powerups>();

            // The meter is capped at 100. For example, 90 plus 25 gives 100, not 115.
            NitroLevel = Mathf.Clamp(NitroLevel + 25f, 0f, 100f);

            powerUp.PickUp();
        }
    }
}
