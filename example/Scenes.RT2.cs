using UnityEngine;

namespace Example
{
    public static partial class Scenes
    {
        static GameObject BuildRT2(Transform prefabs)
        {
            return Make(prefabs, "RT2");
        }
    }
}
