using Cinemachine;
using UnityEngine;
using UnityEngine.UI;
using VelraVel.Gui.Runtime;

/// <summary>
/// The game's build scenes, built in code as the editor would save them: 0 the menu, 1 and 2 the tracks.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Registers the song prefab and the build scenes.
    /// </summary>
    public static void Register()
    {
        GameObject song = new GameObject("Song");
        song.AddComponent<AudioSource>().volume = 0.5f;
        Resources.Register("Song", song);
        Engine.AddBuildScene(() => Menu(song));
        Engine.AddBuildScene(() => Track(1));
        Engine.AddBuildScene(() => Track(2));
    }

    private static void Menu(GameObject song)
    {
        Transform canvas = new GameObject("Canvas", typeof(Canvas)).transform;
        new GameObject("MenuManager").AddComponent<MenuManager>()
            .Set("_startScreen", AddScreen<StartScreen>(canvas))
            .Set("_vehicleSelectScreen", AddScreen<VehicleSelectScreen>(canvas))
            .Set("_levelSelectScreen", AddScreen<LevelSelectScreen>(canvas))
            .Set("_loadingScreen", AddScreen<LoadingScreen>(canvas))
            .Set("_transitionScreen", AddScreen<TransitionScreen>(canvas))
            .Set("_songPrefab", song);
    }

    private static void Track(int number)
    {
        Transform track = new GameObject("Track" + number).transform;
        Transform[] waypoints = { Waypoint(track, "Start", 0f), Waypoint(track, "Checkpoint", 100f), Waypoint(track, "Finish", 200f) };
        Child(track, "RaceData", Vector3.zero).AddComponent<RaceData>().Set("_waypoints", waypoints);
        GameObject nitro = Child(track, "Nitro", new Vector3(0f, 0f, 50f));
        nitro.AddComponent<Powerups>();
        nitro.AddComponent<Collider>();

        GameObject car = Car("Car", -3f, out WheelCollider[] wheels);
        car.AddComponent<PlayerRespawn>().Set("_maxTimeBeforeRespawn", 2f).Set("_rigidBody", car.GetComponent<Rigidbody>()).Set("m_WheelColliders", wheels);
        car.AddComponent<PlayerNitro>().Set("_vehicleNitro", car.AddComponent<VehicleNitro>());
        PlayerData player = car.AddComponent<PlayerData>();
        car.AddComponent<CarVisuals>().Set("_visualsContainer", Child(car.transform, "Visuals", Vector3.zero).transform);
        car.AddComponent<PlayerSwitchCamera>().Set("_virtualCameras", new[]
        {
            Child(car.transform, "ChaseCamera", new Vector3(0f, 2f, -6f)).AddComponent<CinemachineVirtualCamera>(),
            Child(car.transform, "HoodCamera", new Vector3(0f, 1f, 1f)).AddComponent<CinemachineVirtualCamera>()
        });

        GameObject opponent = Car("Opponent", 3f, out wheels);
        opponent.AddComponent<RespawnController>().Set("_maxTimeBeforeRespawn", 3f).Set("_minMovement", 0.01f)
            .Set("m_playerData", opponent.AddComponent<PlayerData>()).Set("m_WheelColliders", wheels);

        Transform canvas = new GameObject("Canvas", typeof(Canvas)).transform;
        InGameScreen inGame = AddScreen<InGameScreen>(canvas);
        inGame.Set("_playerData", player).Set("_musicText", Child(inGame.transform, "MusicText", Vector3.zero).AddComponent<Text>());
        new GameObject("InGameManager").AddComponent<InGameManager>()
            .Set("_readyScreen", AddScreen<ReadyScreen>(canvas))
            .Set("_inGameScreen", inGame)
            .Set("_raceWonScreen", AddScreen<RaceWonScreen>(canvas))
            .Set("_raceLostScreen", AddScreen<RaceLostScreen>(canvas))
            .Set("_loadingScreen", AddScreen<LoadingScreen>(canvas))
            .Set("_transitionScreen", AddScreen<TransitionScreen>(canvas));
    }

    private static T AddScreen<T>(Transform canvas) where T : BaseScreen
    {
        GameObject screen = new GameObject(typeof(T).Name, typeof(RectTransform));
        screen.transform.SetParent(canvas);
        screen.SetActive(false);
        return screen.AddComponent<T>();
    }

    private static GameObject Car(string name, float x, out WheelCollider[] wheels)
    {
        GameObject car = new GameObject(name, typeof(Rigidbody));
        car.transform.position = new Vector3(x, 0f, 0f);
        wheels = new WheelCollider[4];
        for (int i = 0; i < wheels.Length; i++)
        {
            wheels[i] = Child(car.transform, name + "Wheel" + i, Vector3.zero).AddComponent<WheelCollider>();
        }

        return car;
    }

    private static Transform Waypoint(Transform track, string name, float z)
    {
        GameObject waypoint = Child(track, name, new Vector3(0f, 0f, z));
        waypoint.AddComponent<Collider>();
        return waypoint.transform;
    }

    private static GameObject Child(Transform parent, string name, Vector3 position)
    {
        GameObject child = new GameObject(name);
        child.transform.SetParent(parent);
        child.transform.localPosition = position;
        return child;
    }
}
