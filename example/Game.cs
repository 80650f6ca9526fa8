// Does the Unity editor's part: builds the scene, plays a frame for each line of input and shows it as a line.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using TMPro;
using Unity.Netcode;
using UnityEngine;
using UnityEngine.UI;

public class Game
{
    /// <summary>
    /// Reaches private as well as public instance fields and methods in the reflection helpers.
    /// </summary>
    private const BindingFlags AnyInstance = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;
    private readonly GameObject menu, player;
    private readonly ItemObject[] items;

    public Game()
    {
        // The static scene list is emptied so objects of an earlier Game no longer update or
        // collide.
        GameObject.scene.Clear();
        NetworkManager.Singleton = new GameObject().AddComponent<NetworkManager>();
        Camera.main = new GameObject().AddComponent<Camera>();
        ItemData[] itemDatas = { new Base_ItemData { itemName = "Torch" }, new Base_ItemData { itemName = "Key" } };
        new GameObject().AddComponent<ItemDataReference>().items.AddRange(itemDatas);

        // The ground sphere's top is at y = 0; layer 1 is what groundMask 1 << 1 selects.
        Transform ground = Child(null, 0, -1000, 0);
        ground.gameObject.layer = 1;
        ground.gameObject.AddComponent<SphereCollider>().radius = 1000;

        menu = new GameObject();
        Set(menu.AddComponent<NetworkManagerUI>(), "hostButton", menu.AddComponent<Button>(), "codeInputField", menu.AddComponent<TMP_InputField>());

        player = Child(null, 0, 1.5f, 0).gameObject;
        player.AddComponent<NetworkObject>();
        Transform cameraParent = Child(player.transform, 0, 0.6f, 0), model = Child(player.transform, 0, 0, 0);
        // A sphere of radius groundDistance 0.4 at groundCheck, 1 below the player, reaches the
        // ground only when the player's y is at most 1.4, so the start height 1.5 is 0.1 above it.
        Set(player.AddComponent<PlayerMovement>(), "cc", player.AddComponent<CharacterController>(), "animator", player.AddComponent<Animator>(), "movementSpeed", 5f,
            "gravityForce", -9.81f, "groundCheck", Child(player.transform, 0, -1, 0), "groundMask", new LayerMask { value = 1 << 1 }, "groundDistance", 0.4f);
        Set(player.AddComponent<PlayerLook>(), "cameraParent", cameraParent, "playerThirdPersonModel", model, "mouseSensitivity", 1f);
        PlayerInventory inventory = player.AddComponent<PlayerInventory>();
        Set(inventory, "itemLayerMask", new LayerMask { value = 1 << 2 }, "itemPickupRange", 3f);
        inventory.firstPersonHandTransform = Child(cameraParent, 0.3f, -0.3f, 0.5f);
        inventory.thirdPersonHandTransform = Child(model, 0, 0, 0);
        // The player object itself is the prefab, so the stub's Spawn makes it the owned object.
        NetworkManager.Singleton.PlayerPrefab = player;

        items = itemDatas.Select((itemData, i) =>
        {
            // Item i sits at (2i, 2, 2 − 2i): the Torch at (0, 2, 2) and the Key at (2, 2, 0), on
            // layer 2, which itemLayerMask selects.
            Transform item = Child(null, 2 * i, 2, 2 - 2 * i);
            item.gameObject.layer = 2;
            item.gameObject.AddComponent<SphereCollider>().radius = 0.3f;
            item.gameObject.AddComponent<NetworkObject>();
            Child(item, 0, 0, 0).gameObject.AddComponent<Animator>();
            ItemObject itemObject = item.gameObject.AddComponent<ItemObject>();
            itemObject.itemData = itemData;
            return itemObject;
        }).ToArray();

        // Runs after all fields are wired; every active behaviour's Awake finishes before any
        // OnEnable.
        Call("Awake");
        Call("OnEnable");
    }

    private static Transform Child(Transform parent, float x, float y, float z)
    {
        Transform child = new GameObject(parent).transform;
        child.localPosition = new Vector3(x, y, z);
        return child;
    }

    /// <summary>
    /// Takes alternating field names and values; GetField on the runtime type misses private fields
    /// declared in base classes.
    /// </summary>
    private static void Set(object script, params object[] fieldsAndValues)
    {
        for (int i = 0; i < fieldsAndValues.Length; i += 2)
            script.GetType().GetField((string)fieldsAndValues[i], AnyInstance).SetValue(script, fieldsAndValues[i + 1]);
    }

    private static void Call(string method)
    {
        // Visits active objects in scene order and their behaviours in the order added, skipping
        // those without the method.
        foreach (MonoBehaviour behaviour in GameObject.scene.Where(o => o.activeSelf).SelectMany(o => o.components).OfType<MonoBehaviour>())
            behaviour.GetType().GetMethod(method, AnyInstance)?.Invoke(behaviour, null);
    }

    public string Frame(string line)
    {
        // Cleared so each line's keys and axes last one frame; an omitted axis reads 0.
        Input.keysDown.Clear();
        Input.axes.Clear();
        if (line == "host")
            menu.GetComponent<Button>().onClick.Invoke();
        else if (line.StartsWith("join"))
        {
            TMP_InputField codeInputField = menu.GetComponent<TMP_InputField>();
            // The trimmed text after "join" is set and submitted, so "join AB12" submits "AB12".
            codeInputField.onSubmit.Invoke(codeInputField.text = line[4..].Trim());
        }
        else
            foreach (string[] input in line.Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries).Select(s => s.Split('=')))
            {
                // Entries are name=value for an axis or a KeyCode name: "a=0.5, E" sets axis a to
                // 0.5 and presses E; an empty line just runs a frame.
                if (input.Length > 1)
                    Input.axes[input[0]] = float.Parse(input[1]);
                else
                    Input.keysDown.Add(Enum.Parse<KeyCode>(input[0]));
            }
        Call("Update");
        Call("LateUpdate");
        // Remove reports and clears the item's DoInteract trigger, so it appears once.
        return $"ui {menu.activeSelf} | player {player.transform.position} looking {Camera.main.transform.forward} moving {player.GetComponent<Animator>().values.GetValueOrDefault("IsMoving")}"
            + string.Concat(items.Select(i => $" | {i.itemData.itemName} {i.itemObjectState} {i.transform.position}" + (i.GetComponentInChildren<Animator>().values.Remove("DoInteract") ? " DoInteract" : "")));
    }

    public static void Main()
    {
        Game game = new Game();
        for (string line; (line = Console.ReadLine()) != null;)
            Console.WriteLine(game.Frame(line));
        // After input ends, Shutdown despawns and one empty frame shows the result.
        NetworkManager.Singleton.Shutdown();
        Console.WriteLine(game.Frame(""));
    }
}
