using UnityEngine;

namespace Example
{
    public static partial class Scenes
    {
        static GameObject BuildRT3(Transform prefabs)
        {
            return Make(prefabs, "RT3");
        }
    }
}
