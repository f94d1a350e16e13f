using UnityEngine;

namespace Example
{
    // The games' prefabs of the "wheel" scene: each builder is in its own file.
    public static partial class Scenes
    {
        static void BuildGames(UIManager ui, Transform prefabs)
        {
            ui.gameS2W = BuildS2W(prefabs);
            ui.gameS2W2 = BuildS2W2(prefabs);
            ui.gameR = BuildRT1(prefabs);
            ui.gameR2 = BuildRT2(prefabs);
            ui.gameR3 = BuildRT3(prefabs);
            ui.gameLC12 = BuildLC12(prefabs);
            ui.gameTC = BuildTC(prefabs);
            ui.gameDC = BuildDC(prefabs);
            ui.gameJJ = BuildJJ(prefabs);
        }
    }
}
