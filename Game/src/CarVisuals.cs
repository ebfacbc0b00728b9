/*
 * Shows the vehicle the player picked on the vehicle select screen. Start reads the saved
 * "vehicle-index" (default 0) and looks it up in the VehicleSelectData loaded from Resources under
 * "Vehicles". It then reuses a child of the container with the prefab's name, or instantiates that
 * prefab there. When _attachToVisual is set, it also moves this object under the vehicle model.
 */
using UnityEngine;

public class CarVisuals : MonoBehaviour
{

    [SerializeField]
    private bool _attachToVisual;

    [SerializeField]
    private Transform _visualsContainer;

    private void Start()
    {
        if (_visualsContainer == null)
        {
            _visualsContainer = transform;
        }

        VehicleSelectData data = Resources.Load<VehicleSelectData>("Vehicles");

        if (data == null)
        {
            return;
        }

        int index = PlayerPrefs.GetInt("vehicle-index", 0);

        string modelName = data.Vehicles[index].Prefab.name;

        foreach (Transform t in _visualsContainer)
        {
            // Children are matched by name, which is why a new instance is renamed below.
            if (t.name.Equals(modelName))
            {
                // vehicle was instantiated before
                t.gameObject.SetActive(true);

                if (_attachToVisual)
                {
                    SwitchHierarchy(t);
                }

                return;
            }
            else if (t.gameObject.activeInHierarchy)
            {
                t.gameObject.SetActive(false);
            }
        }

        // vehicle was never instantiated before
        GameObject visual = Instantiate(data.Vehicles[index].Prefab);
        visual.transform.parent = _visualsContainer;
        // Dropping the "(Clone)" suffix Unity adds lets the name check above find this instance
        // the next time Start runs.
        visual.name = modelName;
        // Setting the parent keeps the world pose, so the local pose is zeroed to put the model at
        // the container's origin.
        visual.transform.localPosition = Vector3.zero;
        visual.transform.localRotation = Quaternion.identity;

        if (_attachToVisual)
        {
            SwitchHierarchy(visual.transform);
        }
    }

    /// <summary>
    /// Attaches the virtual camera to the vehicle's visual transform and switches parent-child relationship.
    /// </summary>
    /// <param name="vehicleTransform">Visual vehicle parent transform.</param>
    private void SwitchHierarchy(Transform vehicleTransform)
    {
        // Virtual cameras don't handle parent movements well.
        vehicleTransform.parent = null;

        // The vehicle was detached first. When the container is this object, that stops this
        // object from being parented to its own child.
        transform.parent = vehicleTransform;
        transform.localPosition = Vector3.zero;
    }
}
