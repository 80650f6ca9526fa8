/*
 * Start menu: the host button calls RelayManager.CreateRelay and hides the menu. Submitting a join
 * code passes it to RelayManager.JoinRelay, clears the field and keeps it focused. The menu also
 * hides itself when the NetworkManager's client starts.
 */
using Unity.Netcode;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class NetworkManagerUI : NetworkBehaviour
{
    [SerializeField] private Button hostButton;
    [SerializeField] private TMP_InputField codeInputField;

    private void Awake()
    {
        hostButton.onClick.AddListener(() =>
        {
            OnHostButtonClick();
        });

        codeInputField.onSubmit.AddListener((string code) =>
        {
            OnCodeInputFieldSubmit(code);
        });
    }

    private void OnEnable()
    {
        // Subscribed only while enabled, so the handler is removed once DisableUI deactivates the
        // object.
        NetworkManager.OnClientStarted += DisableUI;
    }

    private void OnDisable()
    {
        NetworkManager.OnClientStarted -= DisableUI;
    }

    private void OnHostButtonClick()
    {
        RelayManager.CreateRelay();
        DisableUI();
    }

    private void OnCodeInputFieldSubmit(string code)
    {
        RelayManager.JoinRelay(code);
        codeInputField.Select();
        codeInputField.text = "";
    }

    private void DisableUI()
    {
        transform.gameObject.SetActive(false);
    }
}
