// Stand-in for the Racing Game Starter Kit's race HUD: only the race's reward that it leaves behind.
namespace RGSK
{
    public class RaceUI
    {
        public static int doublereward;
    }
}
