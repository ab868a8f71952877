/*
 * Asset of prefabs indexed by stage codes: floor tiles, player, objects.
 */
using UnityEngine;

public class prefabManager : ScriptableObject {
    public GameObject[] floorTilePrefab;
    public GameObject playerPrefab;
    public GameObject[] objectPrefab;
}
