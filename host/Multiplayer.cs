// "Rung": the networked game's scene, and the seats' prefabs "p2".."p5".
using UnityEngine;
using UnityEngine.UI;
using static Host.Build;

namespace Host
{
    public static partial class Scenes
    {
        static void Prefabs()
        {
        }

        static void Multiplayer()
        {
        }
    }
}
