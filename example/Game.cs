// Registers the game's scenes and level prefabs with the host: they are built in code, since no
// Unity scene or prefab files are on this machine.
using UnityEngine;

public static class Game
{
    public static void Register()
    {
        Host.Scenes["Main"] = MainScene.Build;
        Host.Scenes["GameOn"] = GameOnScene.Build;
        Levels.Register();
    }
}
