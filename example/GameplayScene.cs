// The gameplay scene, built in code as the level's scene holds it: one GameObject with GamePlay, the
// objects that GamePlay's public fields hold, and the Pillow and allAds objects that GamePlay looks up.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class GameplayScene
{
    // Unloads the scene that is loaded and loads this one anew.
    public static GamePlay Load()
    {
        // Without this, objects of the previous scene would keep getting Start and Update.
        // PlayerPrefs and static fields are not reset.
        PlayerLoop.Clear();
        GamePlay gamePlay = new GameObject("GamePlay").AddComponent<GamePlay>();
        gamePlay.Vehicles = Objects("Vehicles", 7);
        foreach (GameObject vehicle in gamePlay.Vehicles)
        {
            vehicle.AddComponent<RCCCarControllerV2>();
            vehicle.AddComponent<Rigidbody>();
            // The tests find this child by the name "Camera".
            new GameObject("Camera").transform.SetParent(vehicle.transform);
        }
        gamePlay.cameras = Objects("cameras", 8);
        gamePlay.directions = Objects("directions", 9);
        gamePlay.parkings = Objects("parkings", 5);
        gamePlay.landColliders = Objects("landColliders", 4);
        gamePlay.farmColliders = Objects("farmColliders", 5);
        gamePlay.instructionPanels = Objects("instructionPanels", 12);
        gamePlay.switchCamera = Objects("switchCamera", 7);
        // Gives every public GameObject, Text and Transform field a new object named after the
        // field. Image, Canvas and the controller below are not covered and need their own lines.
        foreach (var field in typeof(GamePlay).GetFields())
        {
            if (field.FieldType == typeof(GameObject))
            {
                field.SetValue(gamePlay, new GameObject(field.Name));
            }
            else if (field.FieldType == typeof(Text))
            {
                field.SetValue(gamePlay, new GameObject(field.Name).AddComponent<Text>());
            }
            else if (field.FieldType == typeof(Transform))
            {
                field.SetValue(gamePlay, new GameObject(field.Name).transform);
            }
        }
        gamePlay.progressBar = new GameObject("progressBar").AddComponent<Image>();
        gamePlay.rccCanvas = new GameObject("rccCanvas").AddComponent<Canvas>();
        // Needs at least six vehicles.
        gamePlay.controller = gamePlay.Vehicles[5].GetComponent<RCCCarControllerV2>();
        new GameObject("Pillow").AddComponent<Pillow>();
        new GameObject("allAds").AddComponent<allAds>();
        return gamePlay;
    }

    static GameObject[] Objects(string name, int count)
    {
        // Objects("parkings", 5) gives parkings[0] to parkings[4]; Show prints these names.
        return Enumerable.Range(0, count).Select(i => new GameObject(name + "[" + i + "]")).ToArray();
    }
}
