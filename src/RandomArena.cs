/*
 * Picks the arena in Awake from the game mode: 3v3 and 1v1 show the fire land arena, 2v2 and pvp
 * the night city one, and any other mode changes neither.
 */
using UnityEngine;

public class RandomArena : MonoBehaviour
{

    public GameObject FireLandArena, NightCityArena;

    void Awake()
    {
        switch (GameData.currentGameMode)
        {
            case "3v3":
            case "1v1":
                FireLandArena.SetActive(true);
                NightCityArena.SetActive(false);
                break;
            case "2v2":
            case "pvp":
                FireLandArena.SetActive(false);
                NightCityArena.SetActive(true);
                break;
        }
    }
}
