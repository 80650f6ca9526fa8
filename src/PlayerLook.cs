/*
 * First-person mouse look for the owning player. On spawn it parents the main camera under the
 * pivot, moves the third-person model 100 units down and locks the cursor. Each frame, mouse Y
 * pitches the pivot and mouse X yaws the whole player.
 */
using Unity.Netcode;
using UnityEngine;

public class PlayerLook : NetworkBehaviour
{
    [SerializeField] private Transform cameraParent;

    [SerializeField] private Transform playerThirdPersonModel;

    [SerializeField] private float mouseSensitivity;
    private float xRotation = 0f;

    public override void OnNetworkSpawn()
    {
        if (IsOwner)
            ParentCameraToLocalPlayer();
    }

    private void ParentCameraToLocalPlayer()
    {
        Transform cameraTransform = Camera.main.transform;
        cameraTransform.localPosition = Vector3.zero;
        cameraTransform.localRotation = Quaternion.identity;
        // Passing false keeps the zeroed local pose relative to cameraParent.
        cameraTransform.SetParent(cameraParent, false);

        playerThirdPersonModel.localPosition = new Vector3(0, -100, 0);

        Cursor.lockState = CursorLockMode.Locked;
        Cursor.visible = false;
    }

    private void Update()
    {
        if (!IsOwner)
            return;

        UpdateLookRotation();
    }

    private void UpdateLookRotation()
    {
        float mouseX = Input.GetAxis("Mouse X") * mouseSensitivity;
        float mouseY = Input.GetAxis("Mouse Y") * mouseSensitivity;

        xRotation -= mouseY;
        // Keeps pitch within ±90 degrees; e.g. at 85 with mouse Y of -10, xRotation becomes 95 and
        // is clamped to 90.
        xRotation = Mathf.Clamp(xRotation, -90f, 90f);

        cameraParent.localRotation = Quaternion.Euler(xRotation, 0f, 0f);
        transform.Rotate(Vector3.up * mouseX);
    }
}
