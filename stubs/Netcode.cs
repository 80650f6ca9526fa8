// Stand-in for Netcode for GameObjects: one game and no network, so an RPC runs where it is called.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Unity.Netcode;

public class ServerRpc : Attribute { public bool RequireOwnership; }
public class ClientRpc : Attribute { }
public class NetworkObject : MonoBehaviour { public bool IsOwner; }

public struct NetworkObjectReference
{
    private NetworkObject networkObject;
    public static implicit operator NetworkObjectReference(NetworkObject networkObject) => new() { networkObject = networkObject };
    public bool TryGet(out NetworkObject networkObject) => (networkObject = this.networkObject) != null;
}

public class NetworkBehaviour : MonoBehaviour
{
    public bool IsOwner => GetComponent<NetworkObject>().IsOwner;
    public NetworkManager NetworkManager => NetworkManager.Singleton;
    public virtual void OnNetworkSpawn() { }
    public virtual void OnNetworkDespawn() { }
}

public class NetworkManager : MonoBehaviour
{
    public static NetworkManager Singleton;
    public GameObject PlayerPrefab;
    public event Action OnClientStarted;

    private static IEnumerable<NetworkObject> NetworkObjects => GameObject.scene.Select(o => o.GetComponent<NetworkObject>()).Where(o => o != null);
    private static IEnumerable<NetworkBehaviour> Spawned => NetworkObjects.SelectMany(o => o.gameObject.components.OfType<NetworkBehaviour>());

    public void StartHost() => Spawn();
    public void StartClient() => Spawn();
    public void Shutdown() => Spawned.ToList().ForEach(b => b.OnNetworkDespawn());

    /// <summary>
    /// The object set as PlayerPrefab is itself made the owned player; Netcode instead spawns a new
    /// instance of the prefab for each client that connects.
    /// </summary>
    private void Spawn()
    {
        foreach (NetworkObject networkObject in NetworkObjects)
            networkObject.IsOwner = networkObject.gameObject == PlayerPrefab;
        Spawned.ToList().ForEach(b => b.OnNetworkSpawn());
        OnClientStarted?.Invoke();
    }
}
