// Double Chance seat ("0".."9" single, "00".."99" double): a UISetup, whose DOUBLE_CHANCE and default branches
// bet, undo, show the stake and clear it.
public class ButtonDC : UISetup
{
}
