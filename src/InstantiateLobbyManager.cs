/*
 * Spawns a copy of the assigned prefab on each call, keeps the newest instance in lobby_Manager
 * and logs its name.
 */
using UnityEngine;

public class InstantiateLobbyManager : MonoBehaviour {

    public GameObject lobbyManagerPrefab;
    public GameObject lobby_Manager;

    public void MakeLobbyManager () {
        lobby_Manager = Instantiate(lobbyManagerPrefab);
        Debug.LogError("Sucessfully Instantiated::: " + lobby_Manager.name);
    }
}
