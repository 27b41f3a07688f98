// "MenuScene": the objects of the menu's scripts.
using UnityEngine;
using UnityEngine.UI;
using static Host.Build;

namespace Host
{
    public static partial class Scenes
    {
        static void Menu()
        {
            GameObject buttons = Obj("ButtonGameObject1");
            SceneChanging scene = buttons.AddComponent<SceneChanging>();
            scene.soundButton1 = Btn("Sound", buttons, scene, "audioOffKr");
            Btn("Single Player", buttons, scene, "StartGame");
        }
    }
}
